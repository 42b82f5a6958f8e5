using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Force arrow: a shaft from the tail (reference point) to the tip with a filled head a
    /// quarter of the length long and a fifth of it wide. Points: 0 tail, 1 tip, 2 and 3 head corners.
    /// </summary>
    public class vp_PolygonArrow : vp_PointShape
    {
        public vp_PolygonArrow(ref vp_Viewport viewport)
            : base(ref viewport)
        {
        }

        protected override bool Closed => false;

        /// <summary>Arrow with its tail at x, y, of length, pointing at angle degrees (0 = +x, 90 = +y).</summary>
        public void SetValue(double x, double y, double length, double angle)
        {
            double rad = angle * Math.PI / 180.0;
            double ux = Math.Cos(rad), uy = Math.Sin(rad);
            double headLength = length / 4, halfWidth = length / 10;
            double tipX = x + length * ux, tipY = y + length * uy;
            double baseX = tipX - headLength * ux, baseY = tipY - headLength * uy;
            m_points.Clear();
            m_points.Add(new vp_Point(x, y));
            m_points.Add(new vp_Point(tipX, tipY));
            m_points.Add(new vp_Point(baseX - halfWidth * uy, baseY + halfWidth * ux));
            m_points.Add(new vp_Point(baseX + halfWidth * uy, baseY - halfWidth * ux));
        }

        internal override void Draw(Graphics g, vp_Viewport viewport)
        {
            if (m_points.Count < 4)
                return;
            PointF[] device = m_points.Select(viewport.ToDevice).ToArray();
            using (var pen = CreatePen(viewport))
                g.DrawLine(pen, device[0], device[1]);
            using (var brush = new SolidBrush(viewport.LineColor(LineColor)))
                g.FillPolygon(brush, new[] { device[1], device[2], device[3] });
        }

        internal override void WriteDxf(TextWriter writer)
        {
            if (m_points.Count < 4)
                return;
            DxfWriter.Line(writer, m_points[0], m_points[1]);
            DxfWriter.Line(writer, m_points[1], m_points[2]);
            DxfWriter.Line(writer, m_points[2], m_points[3]);
            DxfWriter.Line(writer, m_points[3], m_points[1]);
        }
    }
}
