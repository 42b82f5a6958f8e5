using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SellaVia.Formulas
{
    /// <summary>
    /// Draws LaTeX formulas with GDI+. Sizes are in the units of the Graphics (3.5 units font
    /// height at scale 1, i.e. 3.5 mm on a millimetre page). The origin of a formula is its left
    /// end at its vertical centre.
    /// </summary>
    public class FormulasFactoryForWinForms
    {
        /// <summary>Font height at scale 1.</summary>
        private const float BaseSize = 3.5f;

        private static readonly Graphics m_Measure = CreateMeasureGraphics();

        /// <summary>
        /// Returns the bounds of the formula relative to its origin (left end, vertical centre).
        /// </summary>
        public RectangleF GetBounds(string latex, double scale, string fontName)
        {
            FormulaBox box = Layout(m_Measure, latex, scale, fontName);
            return new RectangleF(0f, -box.Height / 2f, box.Width, box.Height);
        }

        /// <summary>
        /// Draws the formula at the origin of g: text in the pen's colour, fraction bars and root
        /// signs with the pen.
        /// </summary>
        public void Draw(Graphics g, string latex, Pen pen, double scale, string fontName)
        {
            FormulaBox box = Layout(g, latex, scale, fontName);
            float baseline = -box.Height / 2f + box.Ascent;
            using (Brush brush = new SolidBrush(pen.Color))
            {
                box.Draw(g, 0f, baseline, pen, brush);
            }
        }

        private static FormulaBox Layout(Graphics g, string latex, double scale, string fontName)
        {
            return new LaTeXLayout(g, fontName).Layout(latex ?? string.Empty, BaseSize * (float)scale);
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
