/*
 * Checks the interaction of tension and shear on the anchor rail. The base class forms a tension
 * ratio NaEd / min(NRd_sa, NRd_sc) and a shear ratio VaEd / min(VRd_sa, VRd_sc). It adds a
 * longitudinal term maxFactor = max(Vsa_x.Beta, Vsc_x.Beta), where a missing proof counts as 0.
 * The exponent k14 selects a linear (1) or quadratic (2) interaction. When that lowers the result,
 * the reduced shear resistance red_VRd_sc replaces VRd_sc. The EOTAAUS subclass replaces the
 * reduction test and the final combination. Every value is recomputed from the held proofs on each
 * read, so nothing here goes stale.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Linq;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Steel/rail interaction for every design code except EOTAAUS; seismic design forces the
    /// linear form.
    /// </summary>
    internal class AnchorProofEOTA_Interaction_AnchorRailEOTA : IAnchorProofEOTA_Interaction_AnchorRail
    {
        private ITensionAnchorProofEOTA tensionProof;
        protected IShearAnchorProofEOTA shearProof;
        private IShearAnchorProofEOTA shearParallelToEdgeAnchorProof;
        private bool isSeismicDesign;

        public AnchorProofEOTA_Interaction_AnchorRailEOTA(bool isRotationallySoft, ITensionAnchorProofEOTA tensionAnchorProof,
                                                    IShearAnchorProofEOTA shearAnchorProof,
                                                    IShearAnchorProofEOTA shearParallelToEdgeAnchorProof,
                                                    IAnchorMaxProofsEOTA maxProofs, bool isSeismicDesign)
        {
            this.isSeismicDesign = isSeismicDesign;
            tensionProof = tensionAnchorProof;
            shearProof = shearAnchorProof;
            this.shearParallelToEdgeAnchorProof = shearParallelToEdgeAnchorProof;
            Vsa_x = maxProofs.Vsa_x;
            Vsc_x = maxProofs.Vsc_x;
        }

        /// <summary>
        /// The comparison is strict, so a utilization exactly equal to MaxStressUtilization fails.
        /// </summary>
        public bool IsSuccessful => tensionProof.IsSuccessful && shearProof.IsSuccessful && BetaNsac_BetaVsac_Beta_x < ProgramProperties.MaxStressUtilization;

        public double Beta => BetaNsac_BetaVsac_Beta_x;

        /// <summary>
        /// The smaller of the two tension resistances governs: NaEd 10, NRd_sa 40 and NRd_sc 25
        /// give 10 / 25 = 0.4.
        /// </summary>
        public double Beta_N => tensionProof.NaEd.ValueSI / Math.Min(tensionProof.NRd_sa.ValueSI, tensionProof.NRd_sc.ValueSI);

        /// <summary>
        /// Uses red_VRd_sc in place of VRd_sc exactly when the reduced resistance was chosen, so
        /// that it matches k14 and BetaNsac_BetaVsac_k14.
        /// </summary>
        public double Beta_Vy => IsVRd_Red
            ? shearProof.VaEd.ValueSI / Math.Min(shearProof.VRd_sa.ValueSI, shearProof.red_VRd_sc.ValueSI)
            : shearProof.VaEd.ValueSI / Math.Min(shearProof.VRd_sa.ValueSI, shearProof.VRd_sc.ValueSI);

        public IVsa_xEOTA Vsa_x { get; private set; }
        public IVsc_xEOTA Vsc_x { get; private set; }

        /// <summary>
        /// The reduction is only considered when the shear resistance exceeds the tension
        /// resistance and the design is not seismic. Adding maxFactor to both sides leaves the
        /// comparison unchanged. Example: a tension ratio of 0.6, an unreduced shear ratio of 0.5
        /// and a reduced one of 0.7 give sqrt(0.36 + 0.49) = 0.922 &lt; 1.1, so the result is true.
        /// When no interaction is needed, both sides are 0 and the result is false.
        /// </summary>
        public virtual bool IsVRd_Red
        {
            get
            {
                if (IsNRd_GreaterEqual_VRd() || isSeismicDesign)
                {
                    return false;
                }

                var factor1 = Vsa_x?.Beta ?? 0;
                var factor2 = Vsc_x?.Beta ?? 0;
                var maxFactor = Math.Max(factor1, factor2);
                return Math.Sqrt(BetaNsac2_BetaRedVsac2) + maxFactor < BetaNsac1_BetaVsac1 + maxFactor;
            }
        }

        public IShearAnchorProofEOTA ShearAnchorProof => shearProof;

        public ITensionAnchorProofEOTA TensionAnchorProof => tensionProof;
        public IShearAnchorProofEOTA ShearParallelToEdgeAnchorProof => shearParallelToEdgeAnchorProof;

        /// <summary>
        /// When true, the quadratic interaction applies directly with the unreduced shear
        /// resistance.
        /// </summary>
        protected bool IsNRd_GreaterEqual_VRd()
        {
            return Math.Min(shearProof.VRd_sa.ValueSI, shearProof.VRd_sc.ValueSI) <= Math.Min(tensionProof.NRd_sa.ValueSI, tensionProof.NRd_sc.ValueSI);
        }

        /// <summary>
        /// Interaction counts only when at least two contributions are present: a tension steel
        /// beta above 0.001, a shear steel beta above 0.001, and both longitudinal proofs.
        /// Otherwise the combined sums below return 0.
        /// </summary>
        private bool IsInteractionNecessary()
        {
            var counter = 0;
            if (tensionProof.Beta_N_sc > 0.001)
            {
                counter++;
            }

            if (shearProof.Beta_V_sc > 0.001)
            {
                counter++;
            }

            if (Vsa_x != null && Vsc_x != null)
            {
                counter++;
            }

            return counter > 1;
        }

        /// <summary>
        /// Seismic design is always linear (1). Otherwise k14 is quadratic (2) when the shear
        /// resistance does not exceed the tension resistance, or when the reduced resistance is
        /// used; in every other case it is 1.
        /// </summary>
        public double k14 => 
            isSeismicDesign
            ?  1d
            : IsNRd_GreaterEqual_VRd()
                    ? 2
                    : IsVRd_Red ? 2 : 1;

        public double BetaNsac_BetaVsac_Beta_x => Beta_X_sac;

        /// <summary>
        /// Linear sum of the unreduced ratios, or 0 when no interaction is needed.
        /// </summary>
        public double BetaNsac1_BetaVsac1 => IsInteractionNecessary() ? tensionProof.NaEd.ValueSI / Math.Min(tensionProof.NRd_sa.ValueSI, tensionProof.NRd_sc.ValueSI) + shearProof.VaEd.ValueSI / Math.Min(shearProof.VRd_sa.ValueSI, shearProof.VRd_sc.ValueSI): 0;

        /// <summary>
        /// Sum of squares of the unreduced ratios, or 0 when no interaction is needed.
        /// </summary>
        public double BetaNsac2_BetaVsac2 => IsInteractionNecessary() ? Math.Pow(tensionProof.NaEd.ValueSI / Math.Min(tensionProof.NRd_sa.ValueSI, tensionProof.NRd_sc.ValueSI), 2) + Math.Pow(shearProof.VaEd.ValueSI / Math.Min(shearProof.VRd_sa.ValueSI, shearProof.VRd_sc.ValueSI), 2) : 0;
        public double BetaNsac2_BetaRedVsac2 => IsInteractionNecessary() ? Math.Pow(tensionProof.NaEd.ValueSI / Math.Min(tensionProof.NRd_sa.ValueSI, tensionProof.NRd_sc.ValueSI), 2) + Math.Pow(shearProof.VaEd.ValueSI / Math.Min(shearProof.VRd_sa.ValueSI, shearProof.red_VRd_sc.ValueSI), 2) : 0;

        /// <summary>
        /// Picks the sum that matches k14 case by case, so the root taken in Beta_X_sac fits the
        /// exponent that was used.
        /// </summary>
        public double BetaNsac_BetaVsac_k14 => isSeismicDesign
            ? BetaNsac1_BetaVsac1
            : IsNRd_GreaterEqual_VRd()
                            ? BetaNsac2_BetaVsac2
                            : IsVRd_Red ? BetaNsac2_BetaRedVsac2 : BetaNsac1_BetaVsac1;

        /// <summary>
        /// Example: maxFactor 0.3 with k14 = 2 gives (1 - 0.3)^2 = 0.49. Any maxFactor above 1
        /// gives 0.
        /// </summary>
        public virtual double Beta_X_sac_k14
        {
            get
            {
                if (isSeismicDesign)
                {
                    return 1;
                }

                var factor1 = Vsa_x?.Beta ?? 0;
                var factor2 = Vsc_x?.Beta ?? 0;
                var maxFactor = Math.Max(factor1, factor2);

                if (maxFactor > 1)
                {
                    return 0;
                }

                return Math.Pow(1 - maxFactor, k14);
            }
        }

        /// <summary>
        /// k14 is a double, so 1 / k14 is 0.5 for the quadratic case. Example: a sum of 0.85 with
        /// maxFactor 0.1 gives sqrt(0.85) + 0.1 = 1.022.
        /// </summary>
        public virtual double Beta_X_sac
        {
            get
            {
                var factor1 = Vsa_x?.Beta ?? 0;
                var factor2 = Vsc_x?.Beta ?? 0;
                var maxFactor = Math.Max(factor1, factor2);

                return Math.Pow(BetaNsac_BetaVsac_k14, 1 / k14) + maxFactor;
            }
        }

        public Linear dx => tensionProof.dx;
    }

    /// <summary>
    /// Passes false as the seismic flag, so the seismic branches of the base class never apply to
    /// this subclass.
    /// </summary>
    internal class AnchorProofEOTA_Interaction_AnchorRailEOTAAUS : AnchorProofEOTA_Interaction_AnchorRailEOTA
    {
        public AnchorProofEOTA_Interaction_AnchorRailEOTAAUS(bool isRotationallySoft, ITensionAnchorProofEOTA tensionAnchorProof, IShearAnchorProofEOTA shearAnchorProof, IShearAnchorProofEOTA shearParallelToEdgeAnchorProof, IAnchorMaxProofsEOTA maxProofs) : base(isRotationallySoft, tensionAnchorProof, shearAnchorProof, shearParallelToEdgeAnchorProof, maxProofs, false)
        {
        }

        /// <summary>
        /// The reference dMax = (sqrt(s^2 + (2m)^2) + s) / 2 is built from s, the tension ratio
        /// plus the unreduced shear ratio, and m = maxFactor. Example: s = 1.0 and m = 0.3 give
        /// (1.166 + 1.0) / 2 = 1.083. The reduction is chosen when sqrt(quadratic reduced sum +
        /// m^2) lies below this value.
        /// </summary>
        public override bool IsVRd_Red
        {
            get
            {
                if (IsNRd_GreaterEqual_VRd())
                {
                    return false;
                }

                var factor1 = Vsa_x?.Beta ?? 0;
                var factor2 = Vsc_x?.Beta ?? 0;
                var maxFactor = Math.Max(factor1, factor2);
                var kv_plus_kN = Beta_N + shearProof.VaEd.ValueSI / Math.Min(shearProof.VRd_sa.ValueSI, shearProof.VRd_sc.ValueSI);
                var dMax = (Math.Sqrt(Math.Pow(kv_plus_kN, 2) + Math.Pow(2d * maxFactor, 2)) + kv_plus_kN) / 2d;
                return Math.Sqrt(BetaNsac2_BetaRedVsac2 + Math.Pow(maxFactor, 2)) < dMax;
            }
        }

        /// <summary>
        /// Example: maxFactor 0.3 gives 1 - 0.09 = 0.91. There is no seismic shortcut here.
        /// </summary>
        public override double Beta_X_sac_k14
        {
            get
            {
                var factor1 = Vsa_x?.Beta ?? 0;
                var factor2 = Vsc_x?.Beta ?? 0;
                var maxFactor = Math.Max(factor1, factor2);

                if (maxFactor > 1)
                {
                    return 0;
                }

                return 1-Math.Pow(maxFactor, 2);
            }
        }

        /// <summary>
        /// The tolerance test on k14 avoids comparing doubles exactly. The quadratic case folds m^2
        /// under the root. The linear case uses the same dMax form as IsVRd_Red, applied to Beta_N
        /// + Beta_Vy.
        /// </summary>
        public override double Beta_X_sac
        {
            get
            {
                var factor1 = Vsa_x?.Beta ?? 0;
                var factor2 = Vsc_x?.Beta ?? 0;
                var maxFactor = Math.Max(factor1, factor2);

                if (Math.Abs(k14-2)<0.0001)
                {
                    return Math.Pow(BetaNsac_BetaVsac_k14 + Math.Pow(maxFactor, 2), 1 / k14);
                }
                else
                {
                    return (Math.Sqrt(Math.Pow(Beta_N + Beta_Vy, 2) + Math.Pow(2d * maxFactor, 2)) + (Beta_N + Beta_Vy)) / 2d;
                }
            }
        }
    }
}
