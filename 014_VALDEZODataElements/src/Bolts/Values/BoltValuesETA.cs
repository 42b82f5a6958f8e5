/*
 * Bolt values that add characteristic tension and shear point loads, a moment and two plain double
 * factors to the inherited strength class and material.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Bolts.Values
{
    public class BoltValuesEta : BoltValues, IBoltValuesETA
    {
        public BoltValuesEta()
        {

        }



        #region IBoltValuesETA


        public Pointload NRkss { get; set; }

        public Pointload VRkss { get; set; }

        public PointMoment M0Rks { get; set; }

        public double GammaNMss { get; set; }

        public double GammaMss { get; set; }
        #endregion
    }
}
