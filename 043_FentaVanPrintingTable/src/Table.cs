/*
 * Lays out a grid of cells and prints it through a SellaVia.PageFrame, splitting the rows across
 * pages. The constructor scales relative column widths to the table width and fills the header and
 * body with Cell objects; callers then set content, spans and row heights. Draw asks
 * GetmaxRowsOnPage how many rows fit below the page frame's current Y, draws the header and that
 * block of rows, and calls NewPage until every row is placed. It then moves the page frame's text
 * row to the table bottom and prints footnotes and blank lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace FentaVan.Printing.Table
{
    public partial class Table
    {
        /// <summary>
        /// 表格下部最下边空几行
        /// </summary>
        public int EmptyLinesUnderTheTable { get; set; } = 2;

        /// <summary>
        /// Backing value for RowHeight; the per-row heights used for layout are kept in RowsHeight.
        /// </summary>
        private float rowHeight;
        /// <summary>
        /// Bottom-left corner of the last drawn block, updated after each block so Draw can pass
        /// its Y to the page frame at the end.
        /// </summary>
        private PointF Current = new PointF(0, 0);
        /// <summary>
        /// columWidth holds relative weights, not sizes: each is multiplied by width divided by
        /// their sum. Example: width 300 with weights 1, 2, 3 gives a factor of 50 and widths 50,
        /// 100, 150.
        /// </summary>
        public Table(double left, double top, double width, int rows, params double[] columWidth)
        {
            Left = left;
            Top = top;
            Width = width;
            Colums = columWidth.GetUpperBound(0) + 1;
            Rows = rows;
            double total = width / columWidth.Sum();
            ColumWidth = new float[Colums];
            for (int i = 0; i < Colums; i++)
                ColumWidth[i] = (float)(columWidth[i] * total);
            // RowsHeight must exist before RowHeight is assigned below, because the RowHeight
            // setter writes into every entry of this array.
            RowsHeight = new float[rows];
            HeaderHeight = 20;
            RowHeight = 10;
            // Every header and body slot gets a Cell, so Content may be null but the slot is never
            // empty, and Draw casts each slot to Cell to read and set its frame flag.
            Cells = new ICell[Rows, Colums];
            for (int r = 0; r < Rows; r++)
            {
                for (int c = 0; c < Colums; c++)
                    Cells[r, c] = new Cell();
            }
            HeaderCells = new ICell[Colums];
            for (int c = 0; c < Colums; c++)
                HeaderCells[c] = new Cell();
            Footnotes = new List<string>();
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Width { get; set; }

        public int Rows { get; private set; }

        public int Colums { get; private set; }
        public float[] ColumWidth { get; private set; }
        /// <summary>
        /// Setting this overwrites every entry of RowsHeight, so individual row heights must be
        /// assigned after it.
        /// </summary>
        public float RowHeight
        {
            get { return rowHeight; }

            set
            {
                rowHeight = value;

                for (int i = 0; i < Rows; i++)
                    RowsHeight[i] = value;
            }
        }

        /// <summary>
        /// One height per row, read by GetmaxRowsOnPage and Draw; only the first Rows entries are
        /// used.
        /// </summary>
        public float[] RowsHeight { get; set; }

        public float HeaderHeight { get; set; }

        public ICell[] HeaderCells { get; private set; }

        public ICell[,] Cells { get; private set; }

        /// <summary>
        /// 脚注
        /// </summary>
        public List<string> Footnotes { get; private set; }

        /// <summary>
        /// Counts consecutive rows from row_Start whose running height stays within residualHeight,
        /// and stops at the first row that would overflow. Example: heights 10, 10, 10 with 25
        /// available give 2; if the first row is taller than the space, the result is 0.
        /// </summary>
        private int GetmaxRowsOnPage(double residualHeight,int row_Start)
        {
            int rows = 0;
            double height = 0;
            for (int i = row_Start; i < Rows; i++)
            {
                height += RowsHeight[i];
                if (height <= residualHeight)
                    rows++;
                else
                    break;
            }
            return rows;
        }
        /// <summary>
        /// Prints the rows in page-sized blocks and repeats the header on each page. Drawing
        /// positions come from Left and Top, while the fit test uses the page frame's current Y and
        /// client bounds.
        /// </summary>
        public void Draw(System.Drawing.Graphics g, global::SellaVia.PageFrame pageFrame)
        {
            // An empty table prints nothing, not even footnotes or the trailing blank lines.
            if (Rows < 1) return;
            int r = 0,  r_start = 0, r_end = 0, r_end_max = Rows - 1;
            // The space left on this page is the client bottom minus the current Y, less
            // HeaderHeight, because every block starts with its own header.
            int maxRows = GetmaxRowsOnPage(pageFrame.ClientBound.Top + pageFrame.ClientBound.Height - pageFrame.Current.Y - HeaderHeight, r_start);
            if (maxRows < 1)
            {
                pageFrame.NewPage();
                // If a row is taller than a whole page this stays 0, and the loop then draws that
                // row alone on the page.
                maxRows = GetmaxRowsOnPage(pageFrame.ClientBound.Top + pageFrame.ClientBound.Height - pageFrame.Current.Y - HeaderHeight, r_start);
                // When the table starts on a fresh page, its top moves to the top of the client
                // area; this changes the Top property for later calls.
                Top = pageFrame.ClientBound.Top;
            }
            while (r_start <= r_end_max)
            {
                // A row taller than a whole page is still drawn, one on its own page.
                if (maxRows < 1)
                    maxRows = 1;
                // The block ends after maxRows rows or at the last row. Example: 25 rows with 10
                // fitting per page: the blocks end at 9 and 19, and on the third pass 10 <= 4
                // fails, so r_end becomes 24.
                if (maxRows <= r_end_max - r_start)
                    r_end = maxRows + r_start - 1;
                else
                    r_end = r_end_max;
                // The header and cells are painted only when the page frame's Page equals
                // get_PageOfRow of its current Row; otherwise the loop still advances top and
                // starts new pages without painting anything.
                bool isCurrentPage = pageFrame.Page == pageFrame.get_PageOfRow(pageFrame.Row);
                // The pen is created and disposed under the same isCurrentPage test.
                Pen p = null; 
                if (isCurrentPage)
                    p = new Pen(Brushes.Black, 0.25f);
                float top = (float)Top;
                float left = (float)Left;
                RectangleF rect = new RectangleF();
                //画表头
                if (isCurrentPage)
                {
                    // All header backgrounds are filled in a first pass, so later fills cannot
                    // paint over frame lines drawn in the second pass.
                    for (int col = 0; col < Colums; col++)
                    {
                        if (HeaderCells[col].Content != null && HeaderCells[col].Content.Background != null)
                        {
                            rect.X = left;
                            rect.Y = top;
                            float cell_w = ColumWidth[col];
                            // A spanning cell's width adds the following columns, clipped at the
                            // last column. Example: a span of 3 starting at column 2 of 4 covers
                            // only columns 2 and 3.
                            for (int i = 1; i < HeaderCells[col].ColumnSpan; i++)
                            {
                                if (col + i < Colums)
                                    cell_w += ColumWidth[col + i];
                            }
                            rect.Width = cell_w;
                            rect.Height = HeaderHeight;
                            g.FillRectangle(HeaderCells[col].Content.Background, rect);
                        }
                        // left moves one column at a time whatever the span, so columns covered by
                        // a span are still visited.
                        left += ColumWidth[col];
                    }
                    // 画表头框
                    left = (float)Left;
                    for (int col = 0; col < Colums; col++)
                    {
                        float cell_w = ColumWidth[col];
                        if (HeaderCells[col].Content != null)
                        {
                            rect.X = left;
                            rect.Y = top;
                            for (int i = 1; i < HeaderCells[col].ColumnSpan; i++)
                            {
                                if (col + i < Colums)
                                    cell_w += ColumWidth[col + i];
                            }
                            rect.Width = cell_w;
                            rect.Height = HeaderHeight;
                            HeaderCells[col].Content.Draw(g, rect);
                        }
                        // Columns covered by a span lose their own frame, so only the spanning
                        // rectangle is outlined. The flag is set on the stored cell, so it stays
                        // false on later pages and in later calls.
                        if (HeaderCells[col].ColumnSpan > 1)
                        {
                            for (int i = col + 1; i < col + HeaderCells[col].ColumnSpan; i++)
                            {
                                if (i < Colums)
                                    ((HeaderCells[i] as Cell)).IsDrawCellFrame = false;
                                else
                                    break;
                            }
                        }
                        if (((HeaderCells[col] as Cell)).IsDrawCellFrame)
                            g.DrawRectangle(p, left, top, cell_w, HeaderHeight);
                        left += ColumWidth[col];
                    }
                }
                // Body rows start below the header height whether or not the header was painted.
                top += HeaderHeight;
                for (r = r_start; r <= r_end; r++)
                {
                    // 先径绘制背景色
                    if (isCurrentPage)
                    {
                        left = (float)Left;
                        for (int col = 0; col < Colums; col++)
                        {
                            if (Cells[r, col].Content != null && Cells[r, col].Content.Background != null)
                            {
                                rect.X = left;
                                rect.Y = top;
                                float cell_w = ColumWidth[col];
                                for (int i = 1; i < Cells[r, col].ColumnSpan; i++)
                                {
                                    if (col + i < Colums)
                                        cell_w += ColumWidth[col + i];
                                }
                                rect.Width = cell_w;
                                rect.Height = RowsHeight[r];
                                g.FillRectangle(Cells[r, col].Content.Background, rect);
                            }
                            left += ColumWidth[col];
                        }
                        // 绘制表格内容
                        left = (float)Left;
                        // Content and frames are drawn after all of the row's backgrounds, in the
                        // same order as the header.
                        for (int col = 0; col < Colums; col++)
                        {
                            float cell_w = ColumWidth[col];
                            if (Cells[r, col].Content != null)
                            {
                                rect.X = left;
                                rect.Y = top;
                                for (int i = 1; i < Cells[r, col].ColumnSpan; i++)
                                {
                                    if (col + i < Colums)
                                        cell_w += ColumWidth[col + i];
                                }
                                rect.Width = cell_w;
                                rect.Height = RowsHeight[r];
                                Cells[r, col].Content.Draw(g, rect);
                            }
                            // Same span rule as in the header: covered body cells in this row stop
                            // drawing their own frame for good.
                            if (Cells[r, col].ColumnSpan > 1)
                            {
                                for (int i = col + 1; i < col + Cells[r, col].ColumnSpan; i++)
                                {
                                    if (i < Colums)
                                        ((Cells[r, i] as Cell)).IsDrawCellFrame = false;
                                    else
                                        break;
                                }
                            }
                            if (((Cells[r, col] as Cell)).IsDrawCellFrame)
                                g.DrawRectangle(p, left, top, cell_w, RowsHeight[r]);
                            left += ColumWidth[col];
                        }
                    }
                    // 画完一行表格后y往下走
                    top += RowsHeight[r];
                }

                
                if (isCurrentPage)
                    p.Dispose();
                // Records the bottom of the block; on the last block, this is where the following
                // output resumes.
                Current.X = (float)Left;
                Current.Y = top;
                // More rows remain: start a new page, measure how many rows fit there, and draw
                // the next block at the top of the client area.
                if (r_end < r_end_max)
                {
                    pageFrame.NewPage();
                    r_start = r_end + 1;
                    maxRows = GetmaxRowsOnPage(pageFrame.ClientBound.Top + pageFrame.ClientBound.Height - pageFrame.Current.Y - HeaderHeight, r_start);
                    Top = pageFrame.ClientBound.Top;
                    continue;
                }
                else
                {
                    r_start = r_end + 1;
                    break;
                }
            }
            // Moves the page frame's text row to the table bottom, so footnotes and later output
            // follow the table.
            pageFrame.SetRowAtCurrentY(Current.Y); 
            // With footnotes, two blank rows come before them and EmptyLinesUnderTheTable minus
            // one come after, clamped at zero. Without footnotes, exactly EmptyLinesUnderTheTable
            // blank rows follow. Example: with the default of 2, footnotes get 2 rows before and 1
            // after.
            if (Footnotes.Count > 0)
            {
                // 空2row
                pageFrame.OutTextRow(2);
                // Each footnote is written at the table's left edge on the page frame's current
                // row.
                foreach (string t in Footnotes)
                {
                    pageFrame.OutTextRowf(g, (float)Left, pageFrame.Row, t);
                }
                // 输出空行
                pageFrame.OutTextRow(Math.Max(0,EmptyLinesUnderTheTable - 1));
            }
            else
                pageFrame.OutTextRow(EmptyLinesUnderTheTable);
        }
    }
}
