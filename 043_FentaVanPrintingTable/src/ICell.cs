/*
 * Contract for one table slot: its column span, drawable content and frame switch.
 */
namespace FentaVan.Printing.Table
{
    public interface ICell
    {
        int ColumnSpan { get; set; }
        ICellContent Content { get; set; }
        bool IsDrawCellFrame { get; set; }
    }
}
