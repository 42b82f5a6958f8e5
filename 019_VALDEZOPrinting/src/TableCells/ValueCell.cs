/*
 * Plain text cell: after the base background and frame, Text is drawn with Graphics.DrawString
 * inside the cell rectangle, centred on both axes unless Format is changed; null or empty text
 * adds nothing to the base drawing.
 */
using System.Drawing;
using FentaVan.Printing.Table;

namespace VALDEZO.Printing.TableCells
{
    internal class ValueCell : BaseCell
    {
        public ValueCell(string text, Font font)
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
            if (!string.IsNullOrEmpty(this.Text))
            {
                g.DrawString(Text, Font, Brushes.Black, rect, Format);
            }
        }
    }
}
