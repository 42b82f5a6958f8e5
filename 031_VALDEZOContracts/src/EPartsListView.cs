/*
 * Parts list views: rail and bolts together at zero, or either one alone.
 */
namespace VALDEZO.Contracts
{
    public enum EPartsListView
    {
        RailAndBolts = 0,
        Rail = 1,
        Bolts = 2
    }
}
