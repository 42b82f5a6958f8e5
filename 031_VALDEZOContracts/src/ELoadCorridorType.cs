/*
 * Load corridor modes numbered zero to two, from defined adjustment to full variability.
 */
namespace VALDEZO.Contracts
{
    public enum ELoadCorridorType
    {
        DefinedAdjustment = 0,
        PrecisePositioning = 1,
        FullVariability = 2,
    }
}
