using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Runs the channel-lip local flexure proof for a rail; the position gives the loading that
    /// sets the lip safety factor.
    /// </summary>
    internal interface ILocalFlexureOfChannelLipsStrategy
    {
        void Proof(IPosition position, IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model);
    }
}
