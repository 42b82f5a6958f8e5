/*
 * Declares a proof taking a position, a rail and its calculation model.
 */
using VALDEZO.Contracts;
namespace VALDEZO.Calculation.ICC
{
    internal interface IRailValidationProofStrategy
    {
        void Proof(IPosition position, IRail rail, ICalculationModel model);
    }
}
