/*
 * Stores ETA bolt values with units attached. The constructor wraps the two loads as kN and the
 * moment as Nm, so callers must pass numbers in those units. The two gamma factors stay unitless
 * doubles, and protected setters let subclasses replace any of the values.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
namespace VALDEZO.Project
{
    internal class BoltValuesETA : BoltValues, IBoltValuesETA
    {
        public BoltValuesETA(EBoltStrengthClass strengthClass, EBoltMaterial material, double nRkss, double vRkss, double m0Rks, double gammaNMss, double gammaMss)
            : base(strengthClass, material)
        {
            NRkss = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create(nRkss, Pointload.kN);
            VRkss = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create(vRkss, Pointload.kN);
            M0Rks = MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>.Create(m0Rks, PointMoment.Nm);
            GammaNMss = gammaNMss;
            GammaMss = gammaMss;
        }

        public Pointload NRkss { get; protected set; }
        public Pointload VRkss { get; protected set; }
        public PointMoment M0Rks { get; protected set; }
        public double GammaNMss { get; protected set; }
        public double GammaMss { get; protected set; }
    }
}
