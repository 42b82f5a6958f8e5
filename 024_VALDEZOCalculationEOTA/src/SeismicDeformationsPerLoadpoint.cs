/*
 * Maps each bolt to its seismic results at one load point, in a dictionary created once, filled in
 * place and keyed by IBolt equality.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.EOTA
{
    internal class SeismicDeformationsPerLoadpoint :
        ISeismicDeformationsPerLoadpoint
    {
        public Dictionary<IBolt, ISeismicDeformationsPerBolt>
            SeismicDeformationsPerBolt { get; }
            = new Dictionary<IBolt, ISeismicDeformationsPerBolt>();
    }
}
