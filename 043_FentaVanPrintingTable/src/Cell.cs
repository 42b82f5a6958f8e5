/*
 * Default cell the table fills its grid with: it spans one column and draws its own frame.
 */
namespace FentaVan.Printing.Table
{
    class Cell : ICell
    {
        public Cell()
        {
            ColumnSpan = 1;
            IsDrawCellFrame = true;
        }
        public int ColumnSpan { get; set; }

        public ICellContent Content { get; set; }

        public bool IsDrawCellFrame { get; set; }
    }
}
