/*
 * Extends the base bolt values with characteristic resistances and two partial factors. The
 * constructor turns nRkss and vRkss from kN and m0Rks from Nm into measurement objects, and stores
 * both gamma values unchanged. Protected setters keep later changes within this class and its
 * subclasses.
 */
using SellaVia;
using VALDEZO.Contracts;
using Measurement = SellaVia.Measurement;

namespace VALDEZO.Project
{
    internal class BoltValuesEOTA :	BoltValues, IBoltValuesEOTA
	{
		public BoltValuesEOTA(EBoltStrengthClass strengthClass, EBoltMaterial material, double nRkss, double vRkss, double m0Rks, double gammaNMss, double gammaMss) :
			base(strengthClass, material) {
			NRkss = Measurement.Pointload.Create(nRkss, Measurement.Pointload.kN);
			VRkss = Measurement.Pointload.Create(vRkss, Measurement.Pointload.kN);
			M0Rks = Measurement.PointMoment.Create(m0Rks, Measurement.PointMoment.Nm);
			GammaNMss = gammaNMss;
			GammaMss = gammaMss;
		}

        public Measurement.Pointload NRkss { get; protected set; }

        public Measurement.Pointload VRkss { get; protected set; }

        public Measurement.PointMoment M0Rks { get; protected set; }

        public double GammaNMss { get; protected set; }
        public double GammaMss { get; protected set; }
    }
}
