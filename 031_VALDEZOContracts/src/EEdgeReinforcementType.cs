/*
 * Normal or compact edge reinforcement; normal is zero and so is the default.
 */
namespace VALDEZO.Contracts
{
    public enum EEdgeReinforcementType
    {
        normal = 0,
        compact = 1
    }
}
