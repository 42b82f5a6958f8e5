/*
 * Finds, across all load points, the seismic deformation entry with the largest displacement for
 * one bolt. Both methods flatten every load point's per-bolt dictionary and keep entries whose
 * bolt matches the given bolt on strength class, diameter within 0.001 mm, and Name. They then
 * order by shear or tension displacement in millimetres, descending, and return the first entry,
 * or null when nothing matches. SeismicDeformationsPerLoadpoint must be assigned before either
 * call, because SelectMany throws on a null source.
 */
using VALDEZO.Contracts;
using System.Collections.Generic;
using System.Windows.Forms;
using SellaVia.Measurement;
using System.Linq;

namespace VALDEZO.Calculation.EOTA
{
    internal class SeismicDeformationsForCategoryC2 :
        ISeismicDeformationsForCategoryC2
    {
        public SeismicDeformationsForCategoryC2()
        {

        }

        public List<ISeismicDeformationsPerLoadpoint> SeismicDeformationsPerLoadpoint
        { get; set; }

        public ISeismicDeformationsPerBolt GetMaxSeismicDeformations_V(IBolt bolt)
        {
            // Each flattened pair keeps its load point so the per-bolt result can be read back
            // from that load point's dictionary.
            return SeismicDeformationsPerLoadpoint
                .SelectMany(loadPoint => loadPoint.SeismicDeformationsPerBolt,
                    (loadPoint, perBolt) => new { loadPoint, perBolt })
                .Where(a =>
                {
                    if (a.perBolt.Key.Values.StrengthClass
                        == bolt.Values.StrengthClass)
                    {
                        // The diameter tolerance accepts 12.0004 mm against 12.0 mm but rejects
                        // 12.002 mm.
                        if (System.Math.Abs(a.perBolt.Key.Geometry.Diameter
                            .get_Value(Linear.mm) - bolt.Geometry.Diameter.get_Value(Linear.mm))
                            < 1e-3)
                        {
                            // Name is compared with Equals, so a stored bolt with a null Name
                            // throws here.
                            return a.perBolt.Key.Name.Equals(bolt.Name);
                        }
                    }
                    return false;
                })
                .Select(a => a.loadPoint.SeismicDeformationsPerBolt[a.perBolt.Key])
                .OrderByDescending(n => n.Delta_V_DLS.get_Value(Linear.mm))
                .FirstOrDefault();
        }

        /// <summary>
        /// Same matching as GetMaxSeismicDeformations_V, but ranked by tension displacement
        /// Delta_N_DLS.
        /// </summary>
        public ISeismicDeformationsPerBolt GetMaxSeismicDeformations_N(IBolt bolt)
        {
            return SeismicDeformationsPerLoadpoint
                .SelectMany(loadPoint => loadPoint.SeismicDeformationsPerBolt,
                    (loadPoint, perBolt) => new { loadPoint, perBolt })
                .Where(a =>
                {
                    if (a.perBolt.Key.Values.StrengthClass
                        == bolt.Values.StrengthClass)
                    {
                        if (System.Math.Abs(a.perBolt.Key.Geometry.Diameter
                            .get_Value(Linear.mm) - bolt.Geometry.Diameter.get_Value(Linear.mm))
                            < 1e-3)
                        {
                            return a.perBolt.Key.Name.Equals(bolt.Name);
                        }
                    }
                    return false;
                })
                .Select(a => a.loadPoint.SeismicDeformationsPerBolt[a.perBolt.Key])
                .OrderByDescending(n => n.Delta_N_DLS.get_Value(Linear.mm))
                .FirstOrDefault();
        }
    }
}
