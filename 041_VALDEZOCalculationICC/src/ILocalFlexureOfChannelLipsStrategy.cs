/*
 * Declares a proof of a rail and its model that also receives bolt diameters.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.ICC
{
    internal interface ILocalFlexureOfChannelLipsStrategy
    {
        void Proof(IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model);
    }
}
