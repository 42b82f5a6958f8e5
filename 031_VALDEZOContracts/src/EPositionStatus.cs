/*
 * Position status: None is zero, followed by OK and NotErrorFree.
 */
namespace VALDEZO.Contracts
{
    public enum EPositionStatus
    {
        None = 0,
        OK = 1,
        NotErrorFree = 2
    }
}
