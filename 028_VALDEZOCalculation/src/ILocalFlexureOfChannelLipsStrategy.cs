/*
 * Contract for a local flexure proof of channel lips, given bolt diameters and the calculation
 * model.
 */
using System.Collections.Generic;

namespace VALDEZO.Calculation
{
    using VALDEZO.Contracts;

    internal interface ILocalFlexureOfChannelLipsStrategy
    {
        void Proof(IRail rail, IEnumerable<SellaVia.Measurement.Linear> boltsDiameter, ICalculationModel model);
    }
}
