using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SellaVia.Formulas
{
    /// <summary>
    /// Draws LaTeX formulas with GDI+ or onto any formula canvas. Sizes are in the units of the
    /// Graphics: the scale is the font's em height, so scale 3.25 on a millimetre page gives
    /// 3.25 mm (about a 9 pt text font). The origin of a formula is its left end at its vertical
    /// centre.
    /// </summary>
    public class FormulasFactoryForWinForms
    {
        /// <summary>Font height at scale 1.</summary>
        private const float BaseSize = 1f;

        private static readonly Lazy<Graphics> m_Measure = new Lazy<Graphics>(CreateMeasureGraphics);

        /// <summary>
        /// Returns the bounds of the formula relative to its origin (left end, vertical centre).
        /// </summary>
        public RectangleF GetBounds(string latex, double scale, string fontName)
        {
            return GetBounds(new GdiFormulaCanvas(m_Measure.Value, fontName, null, null), latex, scale);
        }

        /// <summary>
        /// Draws the formula at the origin of g: text in the pen's colour, fraction bars and root
        /// signs with the pen.
        /// </summary>
        public void Draw(Graphics g, string latex, Pen pen, double scale, string fontName)
        {
            using (Brush brush = new SolidBrush(pen.Color))
            {
                Draw(new GdiFormulaCanvas(g, fontName, pen, brush), latex, scale, 0f, 0f);
            }
        }

        /// <summary>
        /// Returns the bounds of the formula on canvas relative to its origin (left end, vertical
        /// centre).
        /// </summary>
        public RectangleF GetBounds(IFormulaCanvas canvas, string latex, double scale)
        {
            FormulaBox box = Layout(canvas, latex, scale);
            return new RectangleF(0f, -box.Height / 2f, box.Width, box.Height);
        }

        /// <summary>Draws the formula onto canvas with its origin at x, y.</summary>
        public void Draw(IFormulaCanvas canvas, string latex, double scale, float x, float y)
        {
            FormulaBox box = Layout(canvas, latex, scale);
            box.Draw(canvas, x, y - box.Height / 2f + box.Ascent);
        }

        private static FormulaBox Layout(IFormulaCanvas canvas, string latex, double scale)
        {
            return new LaTeXLayout(canvas).Layout(latex ?? string.Empty, BaseSize * (float)scale);
        }

        private static Graphics CreateMeasureGraphics()
        {
            Graphics g = Graphics.FromImage(new Bitmap(1, 1));
            g.PageUnit = GraphicsUnit.Millimeter;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            return g;
        }
    }
}
