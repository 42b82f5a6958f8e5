/*
 * Periodic or continuous inspection; Periodic is zero and so is the default.
 */
namespace VALDEZO.Contracts
{
    public enum EInspectionInterval
    {
        Periodic = 0,
        Continuous = 1
    }
}
