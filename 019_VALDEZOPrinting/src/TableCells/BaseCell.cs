/*
 * Base for table cells. Draw fills the cell with Background when one is set, then strokes each
 * edge whose flag is set in FrameCell, so combined flags draw several sides.
 */
using System.Drawing;
using FentaVan.Printing.Table;

namespace VALDEZO.Printing.TableCells
{
    abstract class BaseCell : ICellContent
    {
        public BaseCell()
        {
        }

        public Brush Background { get; set; }
        public EFrameCell FrameCell { get; set; }

        public virtual void Draw(Graphics g, System.Drawing.RectangleF rect)
        {
            if (Background != null)
            {
                g.FillRectangle(Background, rect);
            }

            // With no frame flags, only the background is painted.
            if (FrameCell == EFrameCell.none)
            {
                return;
            }

            // The 0.25 pen width is measured in whatever page unit the Graphics currently uses.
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
    }
}
