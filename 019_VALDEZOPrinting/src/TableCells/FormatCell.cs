/*
 * Text cell that draws through the FString renderer from SellaVia.Formulas instead of DrawString.
 * Draw paints the base background and frame, measures the text, turns the StringFormat alignments
 * into a start point and lets FString draw from there. The single FString instance is reused, so
 * its alignment and measured width carry over between calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Drawing;
using SellaVia;
using SellaVia.Formulas;
using FentaVan.Printing.Table;

namespace VALDEZO.Printing.TableCells
{
    internal class FormatCell:BaseCell
    {
        FString _fString = new FString();
        PointF _ptf = new PointF(0, 0);

        public FormatCell(string text, Font font)
        {
            Text = text;
            Font = font;
            // Both alignments default to Center; callers change them through Format.
            Format = new StringFormat();
            Format.LineAlignment = StringAlignment.Center;
            Format.Alignment = StringAlignment.Center;
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public StringFormat Format { get; set; }

        public override void Draw(Graphics g, RectangleF rect)
        {
            base.Draw(g, rect);

            if (!string.IsNullOrEmpty(this.Text))
            {
                SizeF size = MeasureString(g, this.Text, this.Font);

                // FString receives the vertical alignment itself, so y below is the cell's top,
                // middle or bottom line matching that alignment.
                _fString.VerticalAlignment = Format.LineAlignment;

                float x = 0;
                float y = 0;
                switch (Format.Alignment)
                {
                    case StringAlignment.Near:
                        x = rect.X;
                        break;
                    case StringAlignment.Center:
                        // Example: rect.X 10, width 40 and text width 20 give x 20 when centred
                        // and 30 when far-aligned.
                        x = (rect.X + (rect.Width - size.Width) / 2);
                        break;
                    case StringAlignment.Far:
                        x = (rect.X + rect.Width - size.Width);
                        break;

                }
                switch (Format.LineAlignment)
                {
                    case StringAlignment.Near:
                        y = rect.Top;
                        break;
                    case StringAlignment.Center:
                        // The centre line is moved up half a unit: top 0 and bottom 10 give y 4.5.
                        y = (rect.Bottom + rect.Top) / 2.0f - 0.5f;
                        break;
                    case StringAlignment.Far:
                        y = rect.Bottom;
                        break;
                }

                _fString.Draw(Text, g, this.Font, Brushes.Black, x, y);
            }
        }

        private string GetPurText(string text)
        {
            foreach (Match m in Regex.Matches(text, @"</ *\w*(\+\w*)? */?(( *[^/]* *))?/>"))
            {
                var token = m.Value;

                var strvaue = m.Groups[2].Value;

                if (Regex.IsMatch(strvaue, @"\#\d*"))
                {
                    strvaue = "a";
                }

                if (token.Contains("TAB") || token.Contains("COLOR"))
                {
                    strvaue = "";
                }

                text = text.Replace(token, strvaue);
            }

            return text;
        }

        public SizeF MeasureString(Graphics g, string text, Font font)
        {
            // Height comes from Graphics.MeasureString. The width is replaced by FString's
            // TextWidth, taken after drawing the cell's Text onto a 1 by 1 scratch bitmap that
            // uses the same page unit and scale.
            var sizef = g.MeasureString(text, font, _ptf, Format);

            using (Image image = new Bitmap(1, 1))
            {
                Graphics g2 = Graphics.FromImage(image);
                g2.PageUnit = g.PageUnit;
                g2.PageScale = g.PageScale;

                _fString.Draw(this.Text, g2, this.Font, Brushes.Black, 0, 0);
                g2.Dispose();
            }
            sizef.Width = (float)_fString.TextWidth;

            return sizef;
        }
    }
}
