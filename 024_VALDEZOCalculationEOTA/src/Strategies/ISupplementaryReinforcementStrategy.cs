using System.Collections.Generic;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Proofs the supplementary reinforcement of a rail's anchors, either freshly or against the
    /// reinforcement already chosen for them.
    /// </summary>
    internal interface ISupplementaryReinforcementStrategy
    {
        ICalculationModel CalculationModel { get; set; }

        void Proof(IRail rail, double dx);

        void Proof(IRail rail, double dx, List<ISupplementaryReinforcement> existingReinforcement);
    }
}
