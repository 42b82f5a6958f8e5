using System.Drawing;

namespace SellaVia.Formulas
{
    /// <summary>
    /// Where a formula is measured and drawn: GDI+ for the WinForms factory, a page model for
    /// pages that are kept and written elsewhere (PDF). Sizes are font em heights in the units
    /// of the canvas.
    /// </summary>
    public interface IFormulaCanvas
    {
        /// <summary>Width of text at em height size.</summary>
        float MeasureWidth(string text, float size, bool italic);

        /// <summary>Height of the font above its baseline at em height size.</summary>
        float Ascent(float size, bool italic);

        /// <summary>Depth of the font below its baseline at em height size.</summary>
        float Descent(float size, bool italic);

        /// <summary>Writes text with its left end on the baseline at x, baseline.</summary>
        void DrawText(string text, float size, bool italic, float x, float baseline);

        /// <summary>Draws a line through points with the formula's pen (fraction bars, roots).</summary>
        void DrawLines(PointF[] points);
    }
}
