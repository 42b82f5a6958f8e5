/*
 * Reinforcement rules: Auto is zero, and ETA or CEN is chosen explicitly.
 */
namespace VALDEZO.Contracts
{
    public enum EReinforcementType
    {
        Auto = 0,
        ETA = 1,
        CEN = 2
    }
}
