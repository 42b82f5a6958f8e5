/*
 * Contract for a rail bending-resistance proof against a model, with load-movement range and
 * step-width settings.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    public interface IBendingResistanceStrategy
    {
        double MaxLoadMovement { get; set; }

        double IntermediateStepWidth { get; set; }

        void Proof(IRail rail, ICalculationModel model);
    }
}
