/*
 * Holds a circle as a centre point and a radius in model units and derives its bounding rectangle
 * from them. It draws the circle through a viewport as a filled, outlined ellipse and writes it as
 * a DXF circle. Move and SetValue replace the centre instead of changing it, so a Clone, which
 * shares the centre, stays independent.
 */
using System.Drawing;
using System.IO;

namespace SellaVia.ViewGraphic
{
    /// <summary>Circle around MPoint; its reference point is the centre.</summary>
    public class vp_Circle : vp_Object
    {
        private vp_Point m_center = new vp_Point(0, 0);
        private double m_radius;

        public vp_Circle()
        {
        }

        public vp_Circle(ref vp_Viewport viewport)
            : base(ref viewport)
        {
        }

        /// <summary>Centre.</summary>
        public vp_Point MPoint => m_center;

        public double Radius => m_radius;

        public void SetValue(double x, double y, double radius)
        {
            m_center = new vp_Point(x, y);
            m_radius = radius;
        }

        /// <summary>
        /// Example: centre (10, 5) and radius 2 give left 8, bottom 3 and a 4 by 4 rectangle.
        /// </summary>
        public override RectangleF Bounds => BoundsOf(m_center.X - m_radius, m_center.Y - m_radius, m_center.X + m_radius, m_center.Y + m_radius);

        internal override bool IsEmpty => false;

        internal override vp_Point ReferencePoint => m_center;

        public override void Move(double dx, double dy)
        {
            m_center = new vp_Point(m_center.X + dx, m_center.Y + dy);
        }

        internal override void Draw(Graphics g, vp_Viewport viewport)
        {
            // The top-left corner in model units is (x - r, y + r) because model y points upwards,
            // and the diameter is turned into device units with the viewport scale.
            PointF topLeft = viewport.ToDevice(m_center.X - m_radius, m_center.Y + m_radius);
            float size = (float)(2 * m_radius * viewport.Scale);
            Color fill = viewport.FillColor(FillColor);
            if (!fill.IsEmpty)
                using (var brush = new SolidBrush(fill))
                    g.FillEllipse(brush, topLeft.X, topLeft.Y, size, size);
            // The outline is drawn after the fill, so it stays on top.
            using (var pen = CreatePen(viewport))
                g.DrawEllipse(pen, topLeft.X, topLeft.Y, size, size);
        }

        internal override void WriteDxf(TextWriter writer)
        {
            DxfWriter.Circle(writer, m_center, m_radius);
        }
    }
}
