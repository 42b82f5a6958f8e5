/*
 * Text cell content drawn through a SellaVia FString instead of Graphics.DrawString. Draw first
 * paints the background and edges through BaseCell, then measures the text with MeasureString. It
 * then computes an anchor point from Format's alignments and passes the text and that point to the
 * shared _fString. MeasureString uses the same _fString on a scratch bitmap, so its TextWidth is
 * read between the two draws.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using SellaVia;

namespace FentaVan.Printing.Table.TableCells
{
    public class FormatCell : BaseCell
    {
        /// <summary>
        /// Shared by MeasureString and Draw; its TextWidth reflects the last text it drew.
        /// </summary>
        FString _fString = new FString();
        PointF _ptf = new PointF(0, 0);

        public FormatCell(string text, Font font)
        {
            Text = text;
            Font = font;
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
            if (!string.IsNullOrEmpty(Text))
            {
                SizeF size = MeasureString(g, Text, Font);
                Console.WriteLine(Text);
                Console.WriteLine(GetPurText(Text));
                _fString.VerticalAlignment = Format.LineAlignment;
                float x = 0, y = 0;
                // x uses the measured width. Example: with rect X 10, width 100 and text width 40,
                // Center gives 10 + 30 = 40 and Far gives 70.
                switch (Format.Alignment)
                {
                    case StringAlignment.Near:
                        x = rect.X;
                        break;
                    case StringAlignment.Center:
                        x = rect.X + (rect.Width - size.Width) / 2;
                        break;
                    case StringAlignment.Far:
                        x = rect.X + rect.Width - size.Width;
                        break;
                }
                // y is a reference line, not a top: the rect top, its midpoint raised by 0.5
                // units, or its bottom. It goes with the VerticalAlignment given to _fString
                // above.
                switch (Format.LineAlignment)
                {
                    case StringAlignment.Near:
                        y = rect.Top;
                        break;
                    case StringAlignment.Center:
                        y = (rect.Bottom + rect.Top) / 2 - 0.5f;
                        break;
                    case StringAlignment.Far:
                        y = rect.Bottom;
                        break;
                }
                _fString.Draw(Text, g, Font, Brushes.Black, x, y);

                
            }
        }

        /// <summary>
        /// 只给计算宽度用的指令标记修改
        /// </summary>
        private string GetPurText(string text)
        {
            // Each tag match is replaced by its second group. A group containing # followed by
            // digits becomes a single a, and tags containing TAB or COLOR are removed. Example:
            // </X/hello/> becomes hello.
            MatchCollection mc = Regex.Matches(text, "</ *\\w*(\\+\\w*)? */?(( *[^/]* *))?/>");
            foreach (Match t in mc)
            {
                string value = t.Value;
                string group = t.Groups[2].Value;
                if (Regex.IsMatch(group, "\\#\\d*"))
                    group = "a";
                if(value.Contains("TAB") || value.Contains("COLOR"))
                    group = "";
                text = text.Replace(value, group);
            }
            return text;
        }
        /// <summary>
        /// The height comes from Graphics.MeasureString at origin 0,0 with Format. The width is
        /// then replaced by _fString.TextWidth after it draws the cell's Text on a 1×1 bitmap,
        /// whose Graphics copies g's PageUnit and PageScale so both sizes are in g's units.
        /// </summary>
        public SizeF MeasureString(Graphics g, string text, Font font)
        {
            SizeF size = g.MeasureString(text, font, _ptf, Format);
            using (Image img = new Bitmap(1, 1))
            {
                Graphics graphics = Graphics.FromImage(img);
                graphics.PageUnit = g.PageUnit;
                graphics.PageScale =g.PageScale;
                _fString.Draw(Text, graphics, Font, Brushes.Black, 0, 0);
                graphics.Dispose();
            }
            size.Width = (float)_fString.TextWidth;
            return size;
        }
    }
}
