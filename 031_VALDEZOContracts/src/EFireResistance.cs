/*
 * Fire resistance classes; here None has the value one, not zero, unlike EAdditionalLoadProof.
 */
namespace VALDEZO.Contracts
{
    public enum EFireResistance
    {
        None = 1,
        F60 = 2,
        F90 = 3,
    }
}
