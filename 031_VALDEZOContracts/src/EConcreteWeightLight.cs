/*
 * Kinds of light concrete, plus a user-defined option; AllLightWeight is zero.
 */
namespace VALDEZO.Contracts
{
    public enum EConcreteWeightLight
    {
        AllLightWeight = 0,
        SandLightWeight = 1,
        Userdefined = 2
    }
}
