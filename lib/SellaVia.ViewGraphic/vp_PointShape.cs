/*
 * Keeps a list of model points and derives bounds, drawing and DXF lines from it. Subclasses
 * choose through Closed whether the last point joins the first. Move and CloneCore each build a
 * new list, and the points themselves are never changed, so moving a clone leaves the original
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Part made of a point chain, open (line) or closed (polygon); point 0 is its reference point.
    /// </summary>
    public abstract class vp_PointShape : vp_Object
    {
        protected List<vp_Point> m_points = new List<vp_Point>();

        protected vp_PointShape()
        {
        }

        protected vp_PointShape(ref vp_Viewport viewport)
            : base(ref viewport)
        {
        }

        /// <summary>Whether the last point joins back to the first.</summary>
        protected abstract bool Closed { get; }

        public int Count => m_points.Count;

        public vp_Point this[int index] => m_points[index];

        public vp_Point get_Point(int index)
        {
            return m_points[index];
        }

        public override RectangleF Bounds
        {
            get
            {
                // A shape with no points has no bounds, and IsEmpty lets a containing picture skip
                // it.
                if (m_points.Count == 0)
                    return RectangleF.Empty;
                return BoundsOf(m_points.Min(p => p.X), m_points.Min(p => p.Y), m_points.Max(p => p.X), m_points.Max(p => p.Y));
            }
        }

        internal override bool IsEmpty => m_points.Count == 0;

        /// <summary>
        /// Throws on a shape with no points, so MoveTo needs at least one.
        /// </summary>
        internal override vp_Point ReferencePoint => m_points[0];

        public override void Move(double dx, double dy)
        {
            m_points = m_points.Select(p => new vp_Point(p.X + dx, p.Y + dy)).ToList();
        }

        protected override vp_Object CloneCore()
        {
            var clone = (vp_PointShape)base.CloneCore();
            clone.m_points = new List<vp_Point>(m_points);
            return clone;
        }

        internal override void Draw(Graphics g, vp_Viewport viewport)
        {
            // GDI+ line drawing needs at least two points.
            if (m_points.Count < 2)
                return;
            PointF[] device = m_points.Select(viewport.ToDevice).ToArray();
            Color fill = viewport.FillColor(FillColor);
            // Only closed shapes are filled, and the fill comes before the outline so the outline
            // stays on top.
            if (Closed && !fill.IsEmpty)
                using (var brush = new SolidBrush(fill))
                    g.FillPolygon(brush, device);
            using (var pen = CreatePen(viewport))
            {
                if (Closed)
                    g.DrawPolygon(pen, device);
                else
                    g.DrawLines(pen, device);
            }
        }

        internal override void WriteDxf(TextWriter writer)
        {
            // A closed chain of 4 points gives 4 segments, with the modulo joining point 3 back to
            // point 0. An open chain of 2 points gives 1 segment, and an empty open one gives -1,
            // so the loop does not run.
            int segments = Closed ? m_points.Count : m_points.Count - 1;
            for (int i = 0; i < segments; i++)
                DxfWriter.Line(writer, m_points[i], m_points[(i + 1) % m_points.Count]);
        }
    }
}
