using System.Drawing;
using SellaVia;

namespace FentaVan.Printing.Table
{
    /// <summary>
    /// Grid form of the table taken over from SellaVia.Table: Init lays out equal columns and
    /// rows, Draw draws the grid, TextMatrix and fTextMatrix write into a cell (row, column).
    /// </summary>
    public partial class Table
    {
        public Table()
            : this(0, 0, 0, 0)
        {
        }

        /// <summary>Font of the cell texts.</summary>
        public Font Font { get; set; }

        /// <summary>Leading rows that head the table; a heavier line closes them.</summary>
        public int FixedRows { get; set; }

        /// <summary>Width of the grid lines, in the graphics' units.</summary>
        public float LineWidth { get; set; } = 0.25f;

        /// <summary>
        /// Places the table at left, top with columns of equal width and rows of equal height
        /// sharing height.
        /// </summary>
        public void Init(double left, double top, double width, double height, int columns, int rows)
        {
            Left = left;
            Top = top;
            Width = width;
            Rows = rows;
            Colums = columns;
            ColumWidth = new float[columns];
            for (int c = 0; c < columns; c++)
                ColumWidth[c] = (float)(width / columns);
            RowsHeight = new float[rows];
            RowHeight = rows > 0 ? (float)(height / rows) : 0;
            Cells = new ICell[rows, columns];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++)
                    Cells[r, c] = new Cell();
            HeaderCells = new ICell[columns];
            for (int c = 0; c < columns; c++)
                HeaderCells[c] = new Cell();
        }

        public void set_RowHeight(int row, float height)
        {
            RowsHeight[row] = height;
        }

        /// <summary>Draws the grid lines of all rows and columns.</summary>
        public void Draw(Graphics g)
        {
            float bottom = CellTop(Rows);
            float right = (float)(Left + Width);
            using (var pen = new Pen(Color.Black, LineWidth))
            using (var fixedPen = new Pen(Color.Black, LineWidth * 2))
            {
                for (int r = 0; r <= Rows; r++)
                    g.DrawLine(r == FixedRows && r > 0 && r < Rows ? fixedPen : pen, (float)Left, CellTop(r), right, CellTop(r));
                for (int c = 0; c <= Colums; c++)
                    g.DrawLine(pen, CellLeft(c), (float)Top, CellLeft(c), bottom);
            }
        }

        /// <summary>Writes text centred into the cell row, col.</summary>
        public void TextMatrix(ref Graphics g, int row, int col, string text)
        {
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(text, Font, Brushes.Black, CellBounds(row, col), format);
        }

        /// <summary>Writes formatted text (FString tags) centred into the cell row, col.</summary>
        public void fTextMatrix(ref Graphics g, int row, int col, string text, FontStyle style = FontStyle.Regular)
        {
            var bounds = CellBounds(row, col);
            using (var font = new Font(Font, style))
            {
                var measure = new FString();
                using (var image = new Bitmap(1, 1))
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.PageUnit = g.PageUnit;
                    graphics.PageScale = g.PageScale;
                    measure.Draw(text, graphics, font, Brushes.Black, 0, 0);
                }
                var fString = new FString { VerticalAlignment = StringAlignment.Center };
                fString.Draw(text, g, font, Brushes.Black, bounds.X + (bounds.Width - (float)measure.TextWidth) / 2, bounds.Y + bounds.Height / 2);
            }
        }

        private RectangleF CellBounds(int row, int col)
        {
            return new RectangleF(CellLeft(col), CellTop(row), ColumWidth[col], RowsHeight[row]);
        }

        private float CellLeft(int col)
        {
            float x = (float)Left;
            for (int c = 0; c < col; c++)
                x += ColumWidth[c];
            return x;
        }

        private float CellTop(int row)
        {
            float y = (float)Top;
            for (int r = 0; r < row; r++)
                y += RowsHeight[r];
            return y;
        }
    }
}
