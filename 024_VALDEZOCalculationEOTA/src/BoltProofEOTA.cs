/*
 * Checks one bolt against a tension force and two shear components for one load position. The
 * constructor picks the characteristic resistances by loading type and derives the resultant
 * shear. It then reduces the bending resistance by the tension utilization, caps the shear
 * resistance for a stand-off fixing and builds a separate validation proof. Every utilization
 * getter divides a stored load by a design resistance recomputed on each read from NRks, VRksM and
 * the two partial factors. IsSuccessful combines the single and interaction checks with the
 * validation proof.
 */
using System;
using System.Linq;
using SellaVia.Measurement;
using static SellaVia.Measurement.Linear;
using static SellaVia.Measurement.Pointload;
using static SellaVia.Measurement.PointMoment;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation.EOTA
{
    class BoltProofEOTA : IBoltProofEOTA
    {
        private bool _isStandOffFixing = false;
        private bool _isSeismic = false;

        /// <summary>
        /// Der Konstruktor der Klasse
        /// </summary>
        /// <param name="position"></param>
        /// <param name="bolt"></param>
        /// <param name="nd"></param>
        /// <param name="nxd"></param>
        /// <param name="vd"></param>
        public BoltProofEOTA(IApplicationService applicationService, IPosition position, IBolt bolt, Pointload nd, Pointload nxd, Pointload vd, Linear x, ICalculationModel model)
        {
            IValueKernelEOTA Values = applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>();

            Bolt = bolt;

            Nd = nd;
            Vd_x = nxd;
            Vd_y = vd;

            // Copies the value into this instance's own Linear instead of keeping the caller's
            // object.
            this.x.set_Value(mm, x[mm]);

            // The partial factors must be set before MRkss is computed below, because BetaNd_s
            // divides by NRdss = NRks / Gamma_MsN.
            Gamma_MsN = Values.getGamma_Ms_N(Bolt, position.Common.Loading.Loading);
            Gamma_MsV = Values.getGamma_Ms_V(Bolt, position.Common.Loading.Loading);


            // Static and accidental loading read the same kernel and bolt values; any loading type
            // other than the three handled throws NotImplementedException.
            switch (position.Common.Loading.Loading)
            {
                case ELoading.Static:
                    NRks = Values.getNRks(Bolt);
                    VRksM.set_Value(N, this.Bolt.ValuesAs<IBoltValuesEOTA>().VRkss[N]);
                    break;
                case ELoading.Seismic:
                    _isSeismic = true;
                    N0Rks_eq.set_Value(N, Values.getN0Rks_eq(Bolt, position.Common.Loading.PerformanceCategory));
                    NRks = Alpha_eq * N0Rks_eq;

                    V0Rks_eq.set_Value(N, Values.getV0Rks_eq(Bolt, position.Common.Loading.PerformanceCategory));
                    // The annular gap halves the seismic shear resistance: Alpha_eq is always 1,
                    // so V0Rks_eq = 10 kN gives VRksM = 5 kN.
                    Alpha_gap = position.Common.Loading.ImpactOfAnnularGap ? 0.5 : 1;
                    VRksM = Alpha_eq * Alpha_gap * V0Rks_eq;
                    break;
                case ELoading.Accidential:
                    NRks = Values.getNRks(Bolt);
                    VRksM.set_Value(N, this.Bolt.ValuesAs<IBoltValuesEOTA>().VRkss[N]);
                    break;
                default:
                    throw new NotImplementedException();
            }

            // The resultant shear computed below is the vector sum of vd and nxd, e.g. 3 kN and 4
            // kN give 5 kN. MRkss scales the bolt's own M0Rks by 1 - BetaNd_s, so BetaNd_s = 0.5
            // halves it and any BetaNd_s of 1 or more clamps it to zero.
            M0Rks = Values.getM0Rks(Bolt);

            //Resultierende Querkraft berechnen
            VbEd = Pointload.Create(Math.Sqrt((Math.Pow(vd[N], 2) + Math.Pow(nxd[N], 2))), N);

            //Bemessungswert des Bolzenma?es
            MRkss.set_Value(kNm, this.Bolt.ValuesAs<IBoltValuesEOTA>().M0Rks[kNm] * Math.Max(0, 1 - BetaNd_s));


            //R?ckhalternder Hebelarm zur Bolzenachse
            if (position.Bolt.IsStandOffFixing && position.Bolt.LeverArm[mm] > 0.001)
            {
                // Reached only for a stand-off fixing whose lever arm exceeds 0.001 mm. The shear
                // resistance is capped by the restraining moment: degree of restraint 2, MRkss 0.1
                // kNm and lever arm 0.05 m give 2 * 0.1 / 0.05 = 4 kN, and VRksM keeps the smaller
                // of that and its previous value. The flag also zeroes both interaction sums.
                _isStandOffFixing = true;
                la.set_Value(mm, position.Bolt.LeverArm[mm]);
                this.AlphaM = position.Bolt.DegreeOfRestraint;
                VRksM.set_Value(kN, Math.Min(VRksM[kN], position.Bolt.DegreeOfRestraint * MRkss[kNm] / position.Bolt.LeverArm[m]));
            }

            // Built last with the same inputs; IsSuccessful requires its result as well.
            ValidationProof = new BoltValidationProofEOTA(applicationService, position, bolt, nd, nxd, vd, x, model);
        }

        /// <summary>
        /// Der Abstand der Schraube von Nullpunkt
        /// </summary>
        public Linear x { get; } = Linear.Create();

        /// <summary>
        /// Hebelarm des r?ckhaltenden Moments
        /// </summary>
        public Linear la { get; } = Linear.Create();

        /// <summary>
        /// Schraube
        /// </summary>
        public IBolt Bolt { get; }

        /// <summary>
        /// Normalkraft
        /// </summary>
        public Pointload Nd { get; }

        /// <summary>
        /// Querkraft in x-Richtung
        /// </summary>
        public Pointload Vd_x { get; }

        /// <summary>
        /// Querkraft in y-Richtung
        /// </summary>
        public Pointload Vd_y { get; }

        public Pointload VbEd { get; }

        /// <summary>
        /// Example: Nd 8 kN, NRks 20 kN and Gamma_MsN 1.25 give 8 / 16 = 0.5.
        /// </summary>
        public double BetaNd_s
        {
            get { return Nd.ValueSI / NRdss.ValueSI; }
        }

        public double Sqrt_BetaNds2_BetaVds2
        {
            get
            {
                return Math.Sqrt(BetaNds2_BetaVds2);
            }
        }

        /// <summary>
        /// Returns 0 for a stand-off fixing, or when the product of both utilizations is below
        /// 0.0001, i.e. when either is practically zero, so only the single checks decide.
        /// Otherwise 0.6 and 0.7 give 0.85, whose root is about 0.92.
        /// </summary>
        public double BetaNds2_BetaVds2
        {
            get
            {
                if (this._isStandOffFixing || Math.Abs(BetaNd_s * BetaVd_s) < 0.0001)
                    return 0;

                return Math.Pow(BetaNd_s, 2) + Math.Pow(BetaVd_s, 2);
            }
        }

        /// <summary>
        /// Seismic counterpart of the interaction sum, with the same zero cases; 0.6 and 0.7 give
        /// 1.3.
        /// </summary>
        public double BetaNds_BetaVds_eq
        {
            get
            {
                if (this._isStandOffFixing || Math.Abs(BetaNd_s * BetaVd_s) < 0.0001)
                    return 0;
                return BetaNd_s + BetaVd_s;
            }
        }

        /// <summary>
        /// Uses only the x component, whereas BetaVd_s uses the resultant VbEd.
        /// </summary>
        public double BetaVd_x_s
        {
            get { return Vd_x.ValueSI / VRdss.ValueSI; }
        }

        public double BetaVd_s
        {
            get { return VbEd.ValueSI / VRdss.ValueSI; }
        }

        public Pointload NRks { get; set; }

        public Pointload NRdss
        {
            get { return NRks / Gamma_MsN; }
        }

        public Pointload VRdss
        {
            get
            {
                return VRksM / Gamma_MsV;
            }
        }

        public Pointload VRksM { get; } = Pointload.Create();

        public PointMoment MRkss { get; } = PointMoment.Create();

        public PointMoment M0Rks { get; private set; }

        public IBoltValidationProof ValidationProof { get; }

        public double AlphaM { get; } = 1;

        public bool IsLipsProofSuccessful { get; set; } = true;
        public double Alpha_eq
        { get { return 1; } }

        public double Alpha_gap { get; } = 1;

        public Pointload N0Rks_eq { get; } = Pointload.Create();

        public Pointload V0Rks_eq { get; } = Pointload.Create();

        public double Gamma_MsN
        {
            get;
            set;
        }
        public double Gamma_MsV
        {
            get;
            set;
        }


        /// <summary>
        /// Gibt an, ob der Nachweis erfolgreich ist.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                return this.IsCalculationSuccessful && ValidationProof.IsSuccessful;
            }
        }

        public bool IsCalculationSuccessful
        {
            get
            {
                // Each single utilization must stay strictly below the limit before the
                // interaction value is compared against the same limit.
                if (this.BetaNd_s < ProgramProperties.MaxStressUtilization
                   && this.BetaVd_s < ProgramProperties.MaxStressUtilization)
                {
                    if (!this._isSeismic)
                        return this.Sqrt_BetaNds2_BetaVds2 < ProgramProperties.MaxStressUtilization;
                    else
                        return this.BetaNds_BetaVds_eq < ProgramProperties.MaxStressUtilization;
                }

                return false;
            }
        }
    }
}
