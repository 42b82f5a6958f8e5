/*
 * Drawable cell content: Table fills Background first, then calls Draw with the cell's rectangle.
 */
using System.Drawing;

namespace FentaVan.Printing.Table
{
    public interface ICellContent
    {
        Brush Background { get; set; }

        void Draw(Graphics g, RectangleF rect);
    }
}
