/*
 * No member has the value zero, so default(ECreatePositionsWith) has no name.
 */
namespace VALDEZO.Contracts
{
    public enum ECreatePositionsWith
    {
        ApplyButton = 1,
        SeperateButton = 2
    }
}
