/*
 * Stores ICC bolt values with units attached. Unlike the ETA variant, the loads are taken in N and
 * the moment in Nmm, and the base class receives only the strength class. The three phi factors
 * stay unitless doubles, and private setters fix every value after construction.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
namespace VALDEZO.Project
{
    internal class BoltValuesICC : BoltValues, IBoltValuesICC
    {
        public BoltValuesICC(EBoltStrengthClass strengthClass, double nss, double vss, double m0ss, double phiNss, double phiVss, double phiM0ss)
            : base(strengthClass)
        {
            Nss = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create(nss, Pointload.N);
            Vss = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create(vss, Pointload.N);
            M0ss = MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>.Create(m0ss, PointMoment.Nmm);
            PhiNss = phiNss;
            PhiVss = phiVss;
            PhiM0ss = phiM0ss;
        }

        public Pointload Nss { get; private set; }

        public Pointload Vss { get; private set; }

        public PointMoment M0ss { get; private set; }

        public double PhiNss { get; private set; }

        public double PhiVss { get; private set; }

        public double PhiM0ss { get; private set; }
    }
}
