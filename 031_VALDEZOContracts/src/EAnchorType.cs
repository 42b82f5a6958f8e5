/*
 * Anchor type codes start at one, so the default value zero is not a named type.
 */
namespace VALDEZO.Contracts
{
    public enum EAnchorType
    {
        B6 = 1,
        I = 2,
        T = 3,
        R = 4
    }
}
