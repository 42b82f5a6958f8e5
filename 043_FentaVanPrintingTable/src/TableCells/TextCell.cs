/*
 * Plain text content drawn with Graphics.DrawString inside the cell rectangle, centered both ways
 * by default.
 */
using System.Drawing;


namespace FentaVan.Printing.Table.TableCells
{
    public class TextCell : BaseCell
    {
        public TextCell(string text, Font font)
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
            // The background and edges come first from BaseCell; null or empty text draws nothing
            // more.
            if (!string.IsNullOrEmpty(Text))
                g.DrawString(Text, Font, Brushes.Black, rect, Format);

        }

    }
}
