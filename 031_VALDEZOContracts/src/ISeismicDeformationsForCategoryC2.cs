/*
 * Holds one entry per load point. GetMaxSeismicDeformations_V and GetMaxSeismicDeformations_N each
 * take a bolt and return one ISeismicDeformationsPerBolt.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface ISeismicDeformationsForCategoryC2
    {
        List<ISeismicDeformationsPerLoadpoint> SeismicDeformationsPerLoadpoint { get; }
        ISeismicDeformationsPerBolt GetMaxSeismicDeformations_V(IBolt bolt);
        ISeismicDeformationsPerBolt GetMaxSeismicDeformations_N(IBolt bolt);
    }
}
