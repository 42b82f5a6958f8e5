/*
 * Contract for a supplementary reinforcement proof that holds a settable calculation model and
 * proves a rail with dx.
 */
namespace VALDEZO.Calculation
{
    using VALDEZO.Contracts;

    internal interface ISupplementaryReinforcementStrategy
    {
        ICalculationModel CalculationModel { get; set; }

        void Proof(IRail rail, double dx);
    }
}
