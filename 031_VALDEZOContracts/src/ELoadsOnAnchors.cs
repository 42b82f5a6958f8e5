/*
 * A choice between two rules for loads on anchors; the first one is zero.
 */
namespace VALDEZO.Contracts
{
    public enum ELoadsOnAnchors
    {
        acc_CENTR17080 = 0,
        acc_fibBulletin58 = 1
    }
}
