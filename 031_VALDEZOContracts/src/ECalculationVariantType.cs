/*
 * No values are given explicitly, so reordering these members changes their stored numbers.
 */
namespace VALDEZO.Contracts
{
    public enum ECalculationVariantType
    {
        Default,
        StraightEdgeReinforcement,
        EdgeReinforcementAndStirrup,
        CalculatedEdgeReinforcementAndStirrup
    }
}
