/*
 * Number of sides exposed to fire; one-sided fire exposure has the value one, not zero.
 */
namespace VALDEZO.Contracts
{
    public enum EFireExposure
    {
        OneSidedFireExposure = 1,
        ThreeSidedFireExposure = 2,
        FourSidedFireExposure = 3,
    }
}
