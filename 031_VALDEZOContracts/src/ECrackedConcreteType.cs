/*
 * Cracked or non-cracked concrete; Cracked is zero and so is the default.
 */
namespace VALDEZO.Contracts
{
    public enum ECrackedConcreteType
    {
        Cracked = 0,
        NonCracked = 1
    }
}
