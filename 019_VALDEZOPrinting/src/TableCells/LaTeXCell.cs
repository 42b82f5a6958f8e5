/*
 * Cell that renders its Text as a formula through FormulasFactoryForWinForms rather than as plain
 * text. Draw paints the background and frame with its own copy of the base drawing, because
 * FormatCell.Draw would also draw the raw text. It then asks the factory for the formula's bounds
 * at the cell's scale and font name, turns the alignments into an offset and draws under a
 * temporary translation.
 */
using System.Drawing;
using SellaVia.Formulas;
using FentaVan.Printing.Table;

namespace VALDEZO.Printing.TableCells
{
    internal class LaTeXCell : FormatCell
    {
        // Formula font height in millimetres, as the print jobs set it (the merged print sets none).
        public static double DefaultScale = 3.25;

        /// <summary>
        /// Copied from DefaultScale when the cell is created, so changing DefaultScale later
        /// affects only new cells; the same value sizes both GetBounds and Draw.
        /// </summary>
        public double scale { get; set; } = DefaultScale;

        /// <summary>
        /// Stroke width in the Graphics page unit.
        /// </summary>
        public float PenWidth { get; set; } = 0.01f;
        public Color PenColor { get; set; } = Color.Black;

        private SellaVia.Formulas.FormulasFactoryForWinForms laTeXFactory = new SellaVia.Formulas.FormulasFactoryForWinForms();

        public LaTeXCell(string text, Font font) :
            base(text, font)
        {
        }

        private void DrawCellBase(Graphics g, RectangleF rect)
        {
            if (Background != null)
            {
                g.FillRectangle(Background, rect);
            }

            if (FrameCell == EFrameCell.none)
            {
                return;
            }

            using (Pen pen = new Pen(Color.Black, 0.25f))
            {
                if ((FrameCell & EFrameCell.left) == EFrameCell.left)
                {
                    g.DrawLine(pen, rect.X, rect.Bottom, rect.X, rect.Top);
                }

                if ((FrameCell & EFrameCell.right) == EFrameCell.right)
                {
                    g.DrawLine(pen, rect.Right, rect.Bottom, rect.Right, rect.Top);
                }

                if ((FrameCell & EFrameCell.bottom) == EFrameCell.bottom)
                {
                    g.DrawLine(pen, rect.X, rect.Bottom, rect.Right, rect.Bottom);
                }

                if ((FrameCell & EFrameCell.top) == EFrameCell.top)
                {
                    g.DrawLine(pen, rect.X, rect.Top, rect.Right, rect.Top);
                }
            }
        }

        public override void Draw(Graphics g, System.Drawing.RectangleF rect)
        {
            this.DrawCellBase(g, rect);
            var bounds = laTeXFactory.GetBounds(this.Text, this.scale, Font.Name);
            if (string.IsNullOrEmpty(this.Text)) return;
            //laTeX描画
            var x = 0.0f;
            var y = 0.0f;
            switch (Format.Alignment)
            {
                case StringAlignment.Near:
                    x = rect.Left;
                    break;
                case StringAlignment.Center:
                    // Same horizontal rule as FormatCell, using the formula's bounds width.
                    x = (float)(rect.Left + (rect.Width - bounds.Width) / 2.0);
                    break;
                case StringAlignment.Far:
                    x = (float)(rect.Left + (rect.Width - bounds.Width));
                    break;
            }
            switch (Format.LineAlignment)
            {
                case StringAlignment.Near:
                    // y marks the formula's vertical centre: top 10 with bounds height 4 gives
                    // 12.2.
                    y = (float)(rect.Top + bounds.Height / 2.0) + 0.2f;
                    break;
                case StringAlignment.Center:
                    y = rect.Top + rect.Height / 2;
                    // A formula taller than the cell is shifted up by half the excess plus 0.2:
                    // top 0, height 6 and bounds height 10 give 3 minus 2.2, which is 0.8.
                    if (rect.Height < bounds.Height) y -= (float)((bounds.Height - rect.Height) / 2.0) + 0.2f;
                    break;
                case StringAlignment.Far:
                    // Bottom 20 with bounds height 4 gives 17.8.
                    y = (float)(rect.Bottom - bounds.Height / 2.0) - 0.2f;
                    break;
            }
            // Assigning Transform replaces any transform already on g rather than combining with
            // it; Save and Restore put the original back after drawing.
            var state = g.Save();
            var matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.Translate(x, y);
            g.Transform = matrix;
            using (Pen pen = new Pen(PenColor, PenWidth))
            {
                laTeXFactory.Draw(g, this.Text, pen, this.scale, this.Font.Name);
            }

            g.Restore(state);
        }
    }
}
