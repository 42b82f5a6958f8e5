using System.Drawing;
using System.IO;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Text at a model point in the viewport's font. The point is the text's left end; vertically
    /// Near puts the text below it, Center across it, Far above it.
    /// </summary>
    public class vp_Text : vp_Object
    {
        private vp_Point m_position = new vp_Point(0, 0);

        public vp_Text(ref vp_Viewport viewport)
            : base(ref viewport)
        {
            VerticalAlignment = StringAlignment.Near;
        }

        public string Text { get; private set; }

        public StringAlignment VerticalAlignment { get; set; }

        public void SetValue(double x, double y, string text)
        {
            m_position = new vp_Point(x, y);
            Text = text;
        }

        public override RectangleF Bounds => BoundsOf(m_position.X, m_position.Y, m_position.X, m_position.Y);

        internal override bool IsEmpty => false;

        internal override vp_Point ReferencePoint => m_position;

        public override void Move(double dx, double dy)
        {
            m_position = new vp_Point(m_position.X + dx, m_position.Y + dy);
        }

        internal override void Draw(Graphics g, vp_Viewport viewport)
        {
            DrawText(g, viewport, Text, viewport.ToDevice(m_position), StringAlignment.Near, VerticalAlignment, false, false, LineColor);
        }

        /// <summary>
        /// Draws text aligned at a device point, unless the viewport leaves out texts that
        /// overlap ones drawn before; with overline a line is drawn above it, boxed frames it on white.
        /// </summary>
        internal static RectangleF DrawText(Graphics g, vp_Viewport viewport, string text, PointF at, StringAlignment horizontal, StringAlignment vertical, bool overline, bool boxed, Color color)
        {
            if (string.IsNullOrEmpty(text))
                return RectangleF.Empty;
            SizeF size = g.MeasureString(text, viewport.Font, PointF.Empty, StringFormat.GenericTypographic);
            float x = horizontal == StringAlignment.Near ? at.X : horizontal == StringAlignment.Center ? at.X - size.Width / 2 : at.X - size.Width;
            float y = vertical == StringAlignment.Near ? at.Y : vertical == StringAlignment.Center ? at.Y - size.Height / 2 : at.Y - size.Height;
            var area = new RectangleF(x, y, size.Width, size.Height);
            if (viewport.TextPortrayal == vp_Viewport.eTextPortrayal.eCross && viewport.DrawnTexts.Exists(r => r.IntersectsWith(area)))
                return RectangleF.Empty;
            viewport.DrawnTexts.Add(area);
            if (boxed)
                using (var fill = new SolidBrush(Color.White))
                using (var frame = new Pen(viewport.LineColor(color), 0))
                {
                    g.FillRectangle(fill, area);
                    g.DrawRectangle(frame, area.X, area.Y, area.Width, area.Height);
                }
            using (var brush = new SolidBrush(viewport.LineColor(color)))
                g.DrawString(text, viewport.Font, brush, x, y, StringFormat.GenericTypographic);
            if (overline)
                using (var pen = new Pen(viewport.LineColor(color), 0))
                    g.DrawLine(pen, x, y, x + size.Width, y);
            return area;
        }

        internal override void WriteDxf(TextWriter writer)
        {
            DxfWriter.Text(writer, m_position, Text);
        }
    }
}
