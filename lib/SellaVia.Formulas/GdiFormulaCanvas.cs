/*
 * Adapts GDI+ to the formula canvas: every call builds a short-lived font of the family at em
 * height size in world units, so sizes come out in the Graphics' page units. Measuring and drawing
 * share the typographic string format, so widths from MeasureWidth match what DrawText puts down.
 * DrawText turns the layout's baseline into the top edge that DrawString expects.
 */
using System.Drawing;

namespace SellaVia.Formulas
{
    /// <summary>
    /// Formula canvas on a GDI+ graphics: text in the given font family, lines with the pen.
    /// </summary>
    internal class GdiFormulaCanvas : IFormulaCanvas
    {
        private readonly Graphics m_Graphics;
        private readonly string m_FontName;
        private readonly Pen m_Pen;
        private readonly Brush m_Brush;

        /// <summary>
        /// Pen and brush are used only for drawing; the factory's measuring canvas passes null for
        /// both and is only asked for widths, ascents and descents.
        /// </summary>
        public GdiFormulaCanvas(Graphics graphics, string fontName, Pen pen, Brush brush)
        {
            m_Graphics = graphics;
            m_FontName = fontName;
            m_Pen = pen;
            m_Brush = brush;
        }

        public float MeasureWidth(string text, float size, bool italic)
        {
            using (Font font = CreateFont(size, italic))
            {
                return m_Graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width;
            }
        }

        public float Ascent(float size, bool italic)
        {
            FontStyle style = Style(italic);
            using (Font font = CreateFont(size, italic))
            {
                // The family of the font, which falls back to a default for an unknown name.
                FontFamily family = font.FontFamily;
                // Scales the family's design-unit ascent to size: with an em height of 2000 units,
                // a cell ascent of 1800 and size 3, the ascent is 3 × 1800 / 2000 = 2.7.
                return size * family.GetCellAscent(style) / family.GetEmHeight(style);
            }
        }

        public float Descent(float size, bool italic)
        {
            FontStyle style = Style(italic);
            using (Font font = CreateFont(size, italic))
            {
                FontFamily family = font.FontFamily;
                return size * family.GetCellDescent(style) / family.GetEmHeight(style);
            }
        }

        public void DrawText(string text, float size, bool italic, float x, float baseline)
        {
            using (Font font = CreateFont(size, italic))
            {
                // DrawString places the top of the text cell at the given y, so moving up by the
                // ascent puts the baseline on baseline.
                m_Graphics.DrawString(text, font, m_Brush, x, baseline - Ascent(size, italic), StringFormat.GenericTypographic);
            }
        }

        public void DrawLines(PointF[] points)
        {
            m_Graphics.DrawLines(m_Pen, points);
        }

        private Font CreateFont(float size, bool italic)
        {
            return new Font(m_FontName, size, Style(italic), GraphicsUnit.World);
        }

        private static FontStyle Style(bool italic)
        {
            return italic ? FontStyle.Italic : FontStyle.Regular;
        }
    }
}
