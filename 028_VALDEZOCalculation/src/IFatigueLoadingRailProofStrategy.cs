/*
 * Contract for a fatigue-loading proof of a rail, given bolt diameters and the calculation model.
 */
using System.Collections.Generic;

namespace VALDEZO.Calculation
{
    using VALDEZO.Contracts;

    internal interface IFatigueLoadingRailProofStrategy
    {
        void Proof(IRail rail, IEnumerable<SellaVia.Measurement.Linear> boltsDiameter, ICalculationModel model);
    }
}
