/*
 * Categories C1 and C2 are stored as zero and one, not as their digits.
 */
namespace VALDEZO.Contracts
{
    public enum EPerformanceCategory
    {
        C1 = 0,
        C2 = 1,
    }
}
