/*
 * Maps each bolt to its seismic deformations at one load point; lookups depend on IBolt's equality
 * and hash code.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface ISeismicDeformationsPerLoadpoint
    {
        Dictionary<IBolt, ISeismicDeformationsPerBolt> SeismicDeformationsPerBolt { get; }
    }
}
