/*
 * Fixture kinds with None at zero; TOS also has separate top and bottom variants.
 */
namespace VALDEZO.Contracts
{
    public enum EFixture
    {
        None = 0,
        TOS_Top = 1,
        TOS_Bottom = 2,
        TOS = 3,
        FOS =  4
    }
}
