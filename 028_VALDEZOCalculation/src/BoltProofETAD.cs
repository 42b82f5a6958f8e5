/*
 * Checks a single bolt for ETA design. The constructor reads the characteristic shear and moment
 * resistances from the bolt's ETA values, reduces the moment by the tension utilisation and, for
 * stand-off fixings, caps the shear resistance by a lever-arm term. The utilisation properties are
 * recomputed on each read from those stored values and the design loads. The overall result also
 * needs the separate validation proof that the constructor builds last.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation
{
    /// <summary>
    /// Bolt Proof for German /ETA detailvalidation 
    /// </summary>
    internal class BoltProofETAD : IBoltProofETAD
    {
        #region Constructors

        public BoltProofETAD(IApplicationService applicationService, IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            this._x = Linear.Create();
            this.bolt = bolt;

            this._Nd = nd;
            this._Nxd = nxd;
            this._Vd = vd;
            // Copies the millimetre value into a new Linear, so x keeps the value passed in even
            // if the caller's object changes later.
            this._x[Linear.mm] = x[Linear.mm];

            this._VRkss = Pointload.Create();
            this._MRks = PointMoment.Create();

            this._VRkss[Pointload.N] = this.bolt.ValuesAs<IBoltValuesETA>().VRkss[Pointload.N];
            // BetaNd_s reads _Nd and bolt, so this line must follow their assignment. Max(0, ...)
            // keeps the moment non-negative: M0Rks 0.2 kNm with BetaNd_s 0.4 gives 0.12 kNm, and
            // any BetaNd_s above 1 gives 0.
            this._MRks[PointMoment.kNm] = this.bolt.ValuesAs<IBoltValuesETA>().M0Rks[PointMoment.kNm] * Math.Max(0, 1 - this.BetaNd_s);

            // The lever-arm threshold keeps the division below away from a zero arm.
            if (position.Bolt.IsStandOffFixing && position.Bolt.LeverArm[Linear.mm] > 0.001)
            {
                this._isStandOffFixing = true;
                // Shear resistance becomes the smaller of the ETA value and the degree of
                // restraint times MRks over the lever arm, e.g. 2 × 0.12 kNm / 0.05 m = 4.8 kN,
                // which replaces a 10 kN value.
                this._VRkss[Pointload.kN] = Math.Min(this._VRkss[Pointload.kN], position.Bolt.DegreeOfRestraint * this._MRks[PointMoment.kNm] / position.Bolt.LeverArm[Linear.m]);
            }

            this.boltValidationProof = new BoltValidationProofETAD(applicationService, position, bolt, nd, nxd, vd, x, model);
        }

        #endregion

        #region Properties

        public Linear x
        {
            get { return this._x; }
        }
        public IBolt Bolt
        {
            get { return this.bolt; }
        }

        public Pointload Nd
        {
            get { return this._Nd; }
        }

        public Pointload Nxd
        {
            get { return this._Nxd; }
        }

        public Pointload Vd
        {
            get { return this._Vd; }
        }

        public double BetaNd_s
        {
            get { return this._Nd.ValueSI / this.NRdss.ValueSI; }
        }

        public double BetaNds2_BetaVds2
        {
            // The combined term is 0 for stand-off fixings, or when the product of both
            // utilisations is below 0.0001, so pure tension or pure shear gives 0. Otherwise it is
            // the sum of squares, e.g. 0.6² + 0.7² = 0.85.
            get { return (this._isStandOffFixing || Math.Abs(this.BetaNd_s * this.BetaVd_s) < 0.0001) ? 0 : (Math.Pow(this.BetaNd_s, 2) + Math.Pow(this.BetaVd_s, 2)); }
        }

        public double BetaNxd_s
        {
            // Nxd is measured against VRdss, the same shear design resistance used for Vd.
            get { return this._Nxd.ValueSI / this.VRdss.ValueSI; }
        }

        public double BetaVd_s
        {
            get { return this._Vd.ValueSI / this.VRdss.ValueSI; }
        }

        public Pointload NRdss
        {
            get { return this.bolt.ValuesAs<IBoltValuesETA>().NRkss / this.bolt.ValuesAs<IBoltValuesETA>().GammaNMss; }
        }

        public Pointload VRdss
        {
            get { return this._VRkss / this.bolt.ValuesAs<IBoltValuesETA>().GammaMss; }
        }

        public PointMoment MRkss
        {
            get { return this._MRks; }
        }

        public IBoltValidationProof ValidationProof
        {
            get { return this.boltValidationProof; }
        }

        public bool IsSuccessful 
        {
            get { return this.IsCalculationSuccessful && this.boltValidationProof.IsSuccessful; }
        }

        public bool IsCalculationSuccessful
        {
            // All utilisations must stay strictly below the limit; equal to the limit fails.
            get { return BetaNd_s < ProgramProperties.MaxStressUtilization && BetaNxd_s < ProgramProperties.MaxStressUtilization && BetaVd_s < ProgramProperties.MaxStressUtilization && BetaNds2_BetaVds2 < ProgramProperties.MaxStressUtilization; }
        }
        #endregion

        #region Fields
        private IBolt bolt;

        private Pointload _Nd;

        private Pointload _Nxd;

        private Pointload _Vd;

        private Linear _x;

        private Pointload _VRkss;

        private PointMoment _MRks;

        private IBoltValidationProof boltValidationProof;


        private bool _isStandOffFixing = false;
        #endregion
    }
}
