/*
 * A read-only parts-list row for one position; nothing here enforces how TotalCount relates to
 * PositionCount and ElementsCount.
 */
namespace VALDEZO.Contracts
{
    public interface IPartsListSinglePositionElement
    {
        int No { get; }
        string Position { get; }
        int PositionCount { get; }
        int ElementsCount { get; }
        string Description { get; }
        int TotalCount { get; }
        EPositionStatus Status { get; }
    }
}
