/*
 * A read-only summary row holding a number, a description and a total count.
 */
namespace VALDEZO.Contracts
{
    public interface IPartsListSummaryElement
    {
        int No { get; }
        string Description { get; }
        int TotalCount { get; }
    }
}
