/*
 * Bolt values that pair a tension load, a shear load and a moment each with its own double factor,
 * on top of the inherited strength class and material.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Bolts.Values
{
    public class BoltValuesIcc : BoltValues, IBoltValuesICC
    {
        public BoltValuesIcc()
        {

        }



        #region IBoltValuesICC

        public Pointload Nss { get; set; }

        public double PhiNss { get; set; }

        public Pointload Vss { get; set; }

        public double PhiVss { get; set; }

        public PointMoment M0ss { get; set; }

        public double PhiM0ss { get; set; }
        #endregion
    }
}
