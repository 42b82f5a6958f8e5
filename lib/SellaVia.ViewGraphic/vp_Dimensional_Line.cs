/*
 * Draws and exports a linear dimension between two model points. Normal gives the unit vector to
 * the right of start-to-end, and DimensionLine shifts both points by Height along it. Bounds, Draw
 * and WriteDxf all work from those two results, so changing MLFakt or either point moves the whole
 * dimension. Draw adds extension lines, end ticks and the text through vp_Text.DrawText, while
 * WriteDxf writes only lines and text.
 */
using System;
using System.Drawing;
using System.IO;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Linear dimension between two points: extension lines, the dimension line offset by Height
    /// to the right of first-to-second point, oblique end ticks and the text at its middle.
    /// </summary>
    public class vp_Dimensional_Line : vp_DimensionalObject
    {
        private vp_Point m_start = new vp_Point(0, 0);
        private vp_Point m_end = new vp_Point(0, 0);

        public vp_Dimensional_Line(ref vp_Viewport viewport)
            : base(ref viewport)
        {
        }

        public void SetValue(double x1, double y1, double x2, double y2, string text)
        {
            m_start = new vp_Point(x1, y1);
            m_end = new vp_Point(x2, y2);
            Text = text;
        }

        /// <summary>Unit vector to the right of the measured direction (0, 0 for equal points).</summary>
        internal vp_Point Normal
        {
            get
            {
                double dx = m_end.X - m_start.X, dy = m_end.Y - m_start.Y;
                double length = Math.Sqrt(dx * dx + dy * dy);
                // Rotating (dx, dy) by -90 degrees gives the right-hand side: from (0, 0) to (10,
                // 0) the normal is (0, -1). Equal points give (0, 0), so the dimension line then
                // lies on the points.
                return length == 0 ? new vp_Point(0, 0) : new vp_Point(dy / length, -dx / length);
            }
        }

        /// <summary>Ends of the dimension line.</summary>
        internal vp_Point[] DimensionLine
        {
            get
            {
                vp_Point n = Normal;
                // With the default MLFakt 0.2, Height is 20, so the example above gives a line
                // from (0, -20) to (10, -20).
                return new[]
                {
                    new vp_Point(m_start.X + n.X * Height, m_start.Y + n.Y * Height),
                    new vp_Point(m_end.X + n.X * Height, m_end.Y + n.Y * Height)
                };
            }
        }

        public override RectangleF Bounds
        {
            get
            {
                vp_Point[] line = DimensionLine;
                // Covers the measured points and the dimension line, but not the overshoot, the
                // ticks or the text.
                return BoundsOf(Math.Min(Math.Min(m_start.X, m_end.X), Math.Min(line[0].X, line[1].X)),
                                Math.Min(Math.Min(m_start.Y, m_end.Y), Math.Min(line[0].Y, line[1].Y)),
                                Math.Max(Math.Max(m_start.X, m_end.X), Math.Max(line[0].X, line[1].X)),
                                Math.Max(Math.Max(m_start.Y, m_end.Y), Math.Max(line[0].Y, line[1].Y)));
            }
        }

        internal override bool IsEmpty => false;

        internal override vp_Point ReferencePoint => m_start;

        public override void Move(double dx, double dy)
        {
            m_start = new vp_Point(m_start.X + dx, m_start.Y + dy);
            m_end = new vp_Point(m_end.X + dx, m_end.Y + dy);
        }

        internal override void Draw(Graphics g, vp_Viewport viewport)
        {
            vp_Point n = Normal;
            vp_Point[] line = DimensionLine;
            // Both are a fifth of Height, 4 in the example, so the extension lines run past the
            // dimension line to (0, -24) and (10, -24).
            double over = Height / 5, tick = Height / 5;
            using (var pen = CreatePen(viewport))
            {
                g.DrawLine(pen, viewport.ToDevice(m_start), viewport.ToDevice(line[0].X + n.X * over, line[0].Y + n.Y * over));
                g.DrawLine(pen, viewport.ToDevice(m_end), viewport.ToDevice(line[1].X + n.X * over, line[1].Y + n.Y * over));
                g.DrawLine(pen, viewport.ToDevice(line[0]), viewport.ToDevice(line[1]));
                // Ticks at 45 degrees between the line direction and the normal.
                double tx = (-n.Y + n.X) * tick / Math.Sqrt(2), ty = (n.X + n.Y) * tick / Math.Sqrt(2);
                // For a unit normal, (tx, ty) is tick long, so each tick is twice tick long; in
                // the example it is about (2.83, -2.83).
                foreach (vp_Point p in line)
                    g.DrawLine(pen, viewport.ToDevice(p.X - tx, p.Y - ty), viewport.ToDevice(p.X + tx, p.Y + ty));
            }
            var middle = new vp_Point((line[0].X + line[1].X) / 2, (line[0].Y + line[1].Y) / 2);
            // Boxed text is centred on the line's middle instead of sitting beside it.
            if (TextPortrayal == eTextPortrayal.Box)
            {
                vp_Text.DrawText(g, viewport, Text, viewport.ToDevice(middle), StringAlignment.Center, StringAlignment.Center, TextOverline, true, LineColor);
                return;
            }
            // The text lies beyond the line on the normal's side.
            StringAlignment horizontal = Math.Abs(n.X) < 0.5 ? StringAlignment.Center : n.X > 0 ? StringAlignment.Near : StringAlignment.Far;
            // Each axis of the normal picks an alignment: if it is below 0.5 in size the text is
            // centred, otherwise its near or far edge touches the anchor. Normal (0, -1) gives
            // Center and Near and the anchor (5, -24), so the text hangs below the line, away from
            // the points.
            StringAlignment vertical = Math.Abs(n.Y) < 0.5 ? StringAlignment.Center : n.Y > 0 ? StringAlignment.Far : StringAlignment.Near;
            vp_Text.DrawText(g, viewport, Text, viewport.ToDevice(middle.X + n.X * over, middle.Y + n.Y * over), horizontal, vertical, TextOverline, false, LineColor);
        }

        internal override void WriteDxf(TextWriter writer)
        {
            vp_Point[] line = DimensionLine;
            // The DXF output has no overshoot or ticks, and the extension lines stop at the
            // dimension line.
            DxfWriter.Line(writer, m_start, line[0]);
            DxfWriter.Line(writer, m_end, line[1]);
            DxfWriter.Line(writer, line[0], line[1]);
            DxfWriter.Text(writer, new vp_Point((line[0].X + line[1].X) / 2, (line[0].Y + line[1].Y) / 2), Text);
        }
    }
}
