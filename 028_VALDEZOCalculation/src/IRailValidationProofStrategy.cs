
/*
 * Contract for a rail check that also receives the position and the calculation model.
 */
namespace VALDEZO.Calculation
{
    using VALDEZO.Contracts;

    internal interface IRailValidationProofStrategy
    {
        void Proof(IPosition position, IRail rail, ICalculationModel model);
    }
}
