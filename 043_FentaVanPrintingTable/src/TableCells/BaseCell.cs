/*
 * Base for cell content that paints an optional background and any chosen edges of its rectangle
 * with a thin black pen; subclasses call it first and then draw their text on top.
 */
using System;
using System.Drawing;

namespace FentaVan.Printing.Table.TableCells
{
    /// <summary>
    /// 单元格中哪一边添加框线
    /// </summary>
    [Flags]
    public enum EFrameCell
    {
        none = 0,
        left = 1,
        right = 1 << 1,
        top = 1 << 2,
        bottom = 1 << 3
    }
    public abstract class BaseCell : ICellContent
    {
        public EFrameCell FrameCell { get; set; } = EFrameCell.none;

        public BaseCell()
        { }
        
        public Brush Background { get; set; }

        /// <summary>
        /// Table fills Background before it calls Draw, so the background is painted again here.
        /// EFrameCell flags combine: left | bottom (value 9) draws two edges, and none returns
        /// before any pen is made.
        /// </summary>
        public virtual void Draw(System.Drawing.Graphics g, RectangleF rect)
        {
            if (Background != null)
                g.FillRectangle(Background, rect);
            if (FrameCell == EFrameCell.none) return;
            using (Pen p = new Pen(Color.Black, 0.25f))
            {
                if ((FrameCell & EFrameCell.left) == EFrameCell.left)
                    g.DrawLine(p, rect.X, rect.Bottom, rect.X, rect.Top);
                if ((FrameCell & EFrameCell.right) == EFrameCell.right)
                    g.DrawLine(p, rect.Right, rect.Bottom, rect.Right, rect.Top);
                if ((FrameCell & EFrameCell.bottom) == EFrameCell.bottom)
                    g.DrawLine(p, rect.X, rect.Bottom, rect.Right, rect.Bottom);
                if ((FrameCell & EFrameCell.top) == EFrameCell.top)
                    g.DrawLine(p, rect.X, rect.Top, rect.Right, rect.Top);
            }
        }
    }
}
