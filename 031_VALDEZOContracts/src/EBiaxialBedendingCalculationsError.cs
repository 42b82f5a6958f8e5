/*
 * Error codes grouped by range: 0 means no error, 1–2 are general errors, 100 is equilibrium, the
 * 110s are plate shape, the 120s are anchor points and 130 is anchor section.
 */
namespace VALDEZO.Contracts
{
    public enum EBiaxialBedendingCalculationsError
    {
        None = 0,
        UnknownError = 1,
        SystemIsUnstable = 2,

        NoEquilibriumFound = 100,

        FourPointsOfPlateIsRequired = 110,
        PlateIsNotARectangle = 111,

        NoPointOfAnchorFound = 120,
        InvaildPointsOfAnchor = 121,

        InvaildAnchorSection = 130

    }
}
