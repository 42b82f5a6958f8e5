/*
 * Contract for a moving-load rail proof; MovementLoadsStrategyBase supplies both step properties.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    public interface IMovementLoadsStrategy
    {
        double MaxLoadMovement { get; set; }

        double IntermediateStepWidth { get; set; }

        void Proof(IRail rail, ICalculationModel model);
    }
}
