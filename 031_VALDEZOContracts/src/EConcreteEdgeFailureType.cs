/*
 * Concrete edge failure cases, numbered zero to three, from cracked unreinforced concrete to
 * calculated reinforcement.
 */
namespace VALDEZO.Contracts
{
    public enum EConcreteEdgeFailureType
    {
        CrackedConcreteWithoutReinforcement = 0,
        CrackedConcreteAndReinforcement = 1,
        NonCrackedConcreteOrReinforcementWithLittleDistance = 2,
        CalculatedReinforcement = 3,
    }
}
