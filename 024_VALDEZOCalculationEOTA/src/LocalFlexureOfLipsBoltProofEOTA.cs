/*
 * Checks a bolted connection in a lipped channel section by turning design loads and resistances
 * into utilization ratios. Callers assign loads, resistances and edge distances through the
 * exposed Pointload, PointMoment and Linear objects. The ratio properties then recompute from
 * those values on every read and store nothing. The seismic flag, fixed in the constructor, makes
 * every ratio use the matching _eq resistance. IsInteractionNecessary and k13 decide whether and
 * how the tension, flexure and shear ratios are combined into Beta_x. IsSuccessful and Beta then
 * judge the whole connection from all ratios together.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// 5.1.19.2.2 Local flexure of lips bolt (lipped channel sections only)
    /// This clause a verification should be carried out for lipped channel sections if a) and b) are fulfilled simultaneously:
    /// a) the gap between the C-section profile and the bearing work support is equal to or smaller than 6 mm,
    /// and
    /// b) the rotation of the bearing is restrained by the bolt connection to the profile.
    /// </summary>
    internal class LocalFlexureOfLipsBoltProofEOTA : ILocalFlexureOfLipsBoltProofEOTA
    {
        /// <summary>
        /// Set once by the constructor and exposed read-only through GammaMs_l.
        /// </summary>
        private double gammaMs_l;
        private double gammaInst;
        /// <summary>
        /// Fixed at construction; every ratio property branches on it to pick the _eq resistances
        /// instead of the ordinary ones.
        /// </summary>
        private bool isSeismicDesign;
        public LocalFlexureOfLipsBoltProofEOTA(bool isSeismicDesign, double gammaMsl)
        {
            // BoltDistance starts at a negative value until a caller assigns a real distance.
            BoltDistance.set_Value(Linear.mm, -1);
            // Starting both edge distances at Double.MaxValue means IsBoltDistanceSuccessful
            // passes until real distances are assigned.
            s_cbol.ValueSI = Double.MaxValue;
            s_cbor.ValueSI = Double.MaxValue;
            this.isSeismicDesign = isSeismicDesign;
            gammaMs_l = gammaMsl;
        }
        public Linear x { get; } = Linear.Create();

        public Linear BoltDiameter { get; } = Linear.Create();

        public Linear BoltDistance { get; } = Linear.Create();

        // Bolt requirements.
        public bool IsBoltDistanceSuccessful
        {
            get
            {
                // The 0.0001 mm tolerance lets distances that equal the minimum, apart from
                // rounding in unit conversion, still pass.
                return s_cbol.get_Value(Linear.mm) >= min_s_s.get_Value(Linear.mm) - .0001
                    && s_cbor.get_Value(Linear.mm) >= min_s_s.get_Value(Linear.mm) - .0001;
            }
        }


        public double Psi_1N { get; set; }
        public double Psi_1V { get; set; }

        /// <summary>
        /// Characteristic “pull-over” bearing capacity of one bolt,
        /// subjected to tension predominantly.
        /// </summary>
        public Pointload N0Rk_s_l { get; } = Pointload.Create();

        /// <summary>
        /// Characteristic tension bearing capacity of bolt.
        /// </summary>
        public Pointload NRk_s_l { get; } = Pointload.Create();

        public Pointload NRd_s_l { get; } = Pointload.Create();

        public Pointload Nd { get; } = Pointload.Create();

        public Pointload VRk_s_l { get; } = Pointload.Create();
        public Pointload V0Rk_s_l { get; } = Pointload.Create();
        public Pointload VRd_s_l { get; } = Pointload.Create();
        /// <summary>
        /// Divisor for the shear ratio in place of VRd_s_l when IsVRd_Red is true (Beta_Vy,
        /// Beta_NM2_redV2).
        /// </summary>
        public Pointload red_VRd_s_l { get; } = Pointload.Create();
        public Pointload Vd { get; } = Pointload.Create();
        /// <summary>
        /// Demand for BetaVsl_x, set against VRdsl_x or, in seismic design, VRdsl_x_eq.
        /// </summary>
        public Pointload Vcb_Ed_x { get; } = Pointload.Create();

        // 5.1.19.2.2
        public Pointload VRksl_x { get; } = Pointload.Create();
        public Pointload VRdsl_x { get; } = Pointload.Create();

        /// <summary>
        /// MchEd over MRd_s_flex gives BetaMRds_flex, which competes with the tension ratio in
        /// Beta_NM.
        /// </summary>
        public PointMoment MchEd { get; } = PointMoment.Create();
        public PointMoment MRd_s_flex { get; } = PointMoment.Create();

        virtual public bool IsVRd_Red
        {
            get
            {
                // Shear is never reduced when NRd_s_l ≥ VRd_s_l.
                if (IsNRd_GreaterEqual_VRd()) return false;

                // BetaVsl_x is added to both sides, so the result compares the linear sum with the
                // square root of the quadratic sum. Example: N ratio 0.6, V ratio 0.5, reduced V
                // ratio 0.5 gives 1.1 > √0.61 ≈ 0.78, so true. When interaction is not necessary,
                // both helper sums are 0, so B equals sq and the result is false.
                var B = Beta_NM1_Vk1 + BetaVsl_x;
                var sq = Math.Sqrt(Beta_NM2_redV2) + BetaVsl_x;

                return (B > sq);
            }
        }

        /// <summary>
        /// 5.12.19.2.1 General
        /// (g) For symmetrical connecions and when, for other situations,
        /// NRd_s_l ≥ VRd_s_l,
        /// the interaction criterion may be determined from the elliptical equation,
        /// BetaMRds_flex <= 1
        /// </summary>
        protected bool IsNRd_GreaterEqual_VRd()
        {
            // Equality counts as NRd_s_l ≥ VRd_s_l; SI values are compared directly.
            return VRd_s_l.ValueSI <= NRd_s_l.ValueSI;
        }
        /// <summary>
        /// 5.1.19.2.1 General
        /// In all other situations the interaction criterion shall be determined using the "interaction
        /// equation":
        /// </summary>
        protected bool IsInteractionNecessary()
        {
            // Interaction applies only when at least two of the three ratios exceed 0.001.
            // Example: tension 0.5, shear 0.0005, lip shear 0.2 gives a count of 2, so true. A
            // ratio of -1 from a zero resistance never counts.
            int nSureGreaterThanPointOOONOrAbove = 0;
            if (BetaNRd_s_l > .001) nSureGreaterThanPointOOONOrAbove++;
            if (BetaVRd_s_l > .001) nSureGreaterThanPointOOONOrAbove++;
            if (BetaVsl_x > .001) nSureGreaterThanPointOOONOrAbove++;
            return nSureGreaterThanPointOOONOrAbove > 1 ? true : false;
        }
        /// <summary>
        /// 5.1.19.2.2 Local flexture of lips bolt
        /// </summary>
        public Linear min_s_s { get; } = Linear.Create();
        public Linear s_1 { get; } = Linear.Create();
        public Linear s_cbol { get; } = Linear.Create();
        public Linear s_cbor { get; } = Linear.Create();

        public double GammaMs_l => gammaMs_l;
        public double GammaInst { get => gammaInst; set => gammaInst = value; }

        /// <summary>
        /// Exponent for the interaction. It is 2 (elliptical) when NRd_s_l ≥ VRd_s_l or IsVRd_Red
        /// is true, and 1 (linear) otherwise. Beta_xsl raises to it and Beta_x takes the 1/k13
        /// root.
        /// </summary>
        public double k13
        {
            get
            {
                if (IsNRd_GreaterEqual_VRd()) return 2;
                return IsVRd_Red ? 2 : 1;
            }
        }


        public bool IsSuccessful
        {
            get
            {
                // Every ratio must lie in [0, MaxStressUtilization). A -1 from a zero resistance
                // or an infinite lip-shear ratio therefore fails the check, as do edge distances
                // below min_s_s.
                return BetaNRd_s_l >= 0 && BetaNRd_s_l < ProgramProperties.MaxStressUtilization
                    && BetaVRd_s_l >= 0 && BetaVRd_s_l < ProgramProperties.MaxStressUtilization
                    && Beta_Interaction >= 0 && Beta_Interaction < ProgramProperties.MaxStressUtilization
                    && Beta_NM >= 0 && Beta_NM < ProgramProperties.MaxStressUtilization
                    && Beta_x >= 0 && Beta_x < ProgramProperties.MaxStressUtilization
                    && BetaVsl_x >= 0 && BetaVsl_x < ProgramProperties.MaxStressUtilization
                    && IsBoltDistanceSuccessful;
            }
        }

        public double BetaNRd_s_l
        {
            get
            {
                // A zero resistance yields -1 rather than dividing by zero; the absolute value
                // makes compression and tension count alike.
                if (isSeismicDesign)
                {
                    if (NRd_s_l_eq.get_Value(Pointload.kN) == 0) return -1;
                    return Math.Abs(Nd.get_Value(Pointload.kN) / NRd_s_l_eq.get_Value(Pointload.kN));
                }

                if (NRd_s_l.get_Value(Pointload.kN) == 0) return -1;
                return Math.Abs(Nd.get_Value(Pointload.kN) / NRd_s_l.get_Value(Pointload.kN));
            }
        }

        public double BetaVRd_s_l
        {

            get
            {
                // Same pattern as BetaNRd_s_l: -1 on zero resistance, absolute value otherwise,
                // and the _eq resistance in seismic design.
                if (isSeismicDesign)
                {
                    if (VRdsl_y_eq.get_Value(Pointload.kN) == 0) return -1;
                    return Math.Abs(Vd.get_Value(Pointload.kN) / VRdsl_y_eq.get_Value(Pointload.kN));
                }

                if (VRd_s_l.get_Value(Pointload.kN) == 0) return -1;
                return Math.Abs(Vd.get_Value(Pointload.kN) / VRd_s_l.get_Value(Pointload.kN));
            }
        }

        /// <summary>
        /// 5.1.19.2.2 (c)
        /// </summary>
        public double Beta_redVRd_s_l
        {

            get
            {


                // The seismic branch matches BetaVRd_s_l. The non-seismic result divides by the
                // reduced resistance red_VRd_s_l.
                if (isSeismicDesign)
                {
                    if (VRdsl_y_eq.get_Value(Pointload.kN) == 0) return -1;
                    return Math.Abs(Vd.get_Value(Pointload.kN) / VRdsl_y_eq.get_Value(Pointload.kN));
                }

                if (VRd_s_l.get_Value(Pointload.kN) == 0) return -1;

                return Math.Abs(Vd.get_Value(Pointload.kN) / red_VRd_s_l.get_Value(Pointload.kN));
            }
        }
        /// <summary>
        /// 5.1.19.2.2 (a)
        /// </summary>
        public double BetaVsl_x
        {
            get
            {
                // With a zero resistance, a demand under 0.0001 kN counts as no utilization (0).
                // Any other demand gives positive infinity, which fails IsSuccessful and dominates
                // Beta.
                if (isSeismicDesign)
                {
                    if (VRdsl_x_eq.get_Value(Pointload.kN) == 0)
                    {
                        if (Math.Abs(Vcb_Ed_x.get_Value(Pointload.kN)) < .0001) return 0;
                        return Double.PositiveInfinity;
                    }

                    return Math.Abs(Vcb_Ed_x.get_Value(Pointload.kN) / VRdsl_x_eq.get_Value(Pointload.kN));
                }

                if (VRdsl_x.get_Value(Pointload.kN) == 0)
                {
                    if (Math.Abs(Vcb_Ed_x.get_Value(Pointload.kN)) < .0001) return 0;
                    return Double.PositiveInfinity;
                }

                return Math.Abs(Vcb_Ed_x.get_Value(Pointload.kN) / VRdsl_x.get_Value(Pointload.kN));
            }
        }
        /// <summary>
        /// 5.1.19.2.2 (c)
        /// </summary>
        virtual public double Beta_xsl
        {
            get
            {
                // In seismic design the factor is 1 unless zero resistance meets a nonzero demand,
                // which gives infinity.
                if (isSeismicDesign)
                {
                    if (VRdsl_x_eq.get_Value(Pointload.kN) == 0)
                    {
                        if (Math.Abs(Vcb_Ed_x.get_Value(Pointload.kN)) < .0001) return 1;
                        return Double.PositiveInfinity;
                    }

                    return 1;
                }


                if (VRdsl_x.get_Value(Pointload.kN) == 0)
                {
                    if (Math.Abs(Vcb_Ed_x.get_Value(Pointload.kN)) < .0001) return 1;
                    return Double.PositiveInfinity;
                }

                // Example: BetaVsl_x 0.3 with k13 = 2 gives 0.49; Beta_x only tests this result
                // for infinity.
                return Math.Pow(1 - BetaVsl_x, k13);
            }
        }
        /// <summary>
        /// 5.1.19.2.2 (c)
        /// </summary>
        virtual public double Beta_x
        {
            get
            {
                // Returns 0 when fewer than two ratios are active, so Beta_x then never governs
                // Beta.
                if (IsInteractionNecessary())
                {
                    if (Double.IsInfinity(Beta_xsl)) return Double.PositiveInfinity;

                    if (isSeismicDesign)
                    {
                        // The seismic combination is linear: the larger of the tension and flexure
                        // ratios, plus both shear ratios.
                        return Math.Max(Nd.ValueSI / NRd_s_l_eq.ValueSI, BetaMRds_flex) + BetaVRd_s_l + BetaVsl_x;
                    }

                    // Example: tension ratio 0.6, shear 0.5, NRd_s_l ≥ VRd_s_l and so k13 = 2
                    // gives √0.61 ≈ 0.781; adding BetaVsl_x 0.2 gives about 0.981.
                    return Math.Pow(Beta_NMk13_Vk13, 1 / k13) + BetaVsl_x;
                }
                return 0;
            }
        }
        /// <summary>
        /// 5.1.19.2.2
        /// </summary>
        public double Beta_NVsl { get => Beta_NMk13_Vk13; }

        public double BetaMRds_flex
        {
            get
            {
                // A zero flexural resistance yields -1, which loses every Math.Max against a
                // non-negative tension ratio.
                if (MRd_s_flex.get_Value(PointMoment.Nm) == 0) return -1;
                return Math.Abs(MchEd.ValueSI / MRd_s_flex.ValueSI);
            }
        }


        /// <summary>
        /// 5.1.19.2.1 General
        /// NOTE 1	For symmetrical connecions and when, for other situations, NRd_s_l ≥ VRd_s_l, the interaction criterion may be determined from the elliptical equation:
        /// See Beta/Beta_NM2_Vk2
        /// NOTE 2	In all other situations the interaction criterion shall be determined using the "interaction equation
        /// </summary>
        public double Beta_NM
        {
            // The tension ratio here keeps its sign, unlike BetaNRd_s_l, and the larger of it and
            // BetaMRds_flex governs.
            get
            {

                if (isSeismicDesign)
                {
                    return Math.Max(Nd.ValueSI / NRd_s_l_eq.ValueSI, BetaMRds_flex);
                }


                return Math.Max(Nd.ValueSI / NRd_s_l.ValueSI, BetaMRds_flex);
            }
        }

        public double Beta_Vy
        {
            get
            {
                if (isSeismicDesign)
                {
                    return (Vd.ValueSI / VRdsl_y_eq.ValueSI);
                }


                // Uses the reduced shear resistance whenever IsVRd_Red selects the reduced-shear
                // interaction.
                return !IsVRd_Red
                    ? (Vd.ValueSI / VRd_s_l.ValueSI)
                    : (Vd.ValueSI / red_VRd_s_l.ValueSI);
            }
        }

        protected double Beta_NM1_Vk1
        {
            get
            {
                if (IsInteractionNecessary())
                {
                    if (isSeismicDesign)
                    {
                        // Exponent 1 makes this the linear interaction sum used by IsVRd_Red and
                        // for k13 = 1.
                        return Math.Pow(Math.Max(Nd.ValueSI / NRd_s_l_eq.ValueSI, BetaMRds_flex), 1)
                        + Math.Pow(Vd.ValueSI / VRdsl_y_eq.ValueSI, 1);
                    }

                    return Math.Pow(Math.Max(Nd.ValueSI / NRd_s_l.ValueSI, BetaMRds_flex), 1)
                        + Math.Pow(Vd.ValueSI / VRd_s_l.ValueSI, 1);
                }

                return 0;
            }
        }

        protected double Beta_NM2_Vk2
        {
            get
            {
                if (IsInteractionNecessary())
                {
                    if (isSeismicDesign)
                    {
                        // In seismic design this and the two other interaction helpers all return
                        // Beta_x.
                        return Beta_x;
                    }

                    return Math.Pow(Math.Max(Nd.ValueSI / NRd_s_l.ValueSI, BetaMRds_flex), 2)
                        + Math.Pow(Vd.ValueSI / VRd_s_l.ValueSI, 2);
                }

                return 0;
            }
        }

        public double Beta_NMk13_Vk13
        {
            get
            {
                if (IsInteractionNecessary())
                {
                    if (isSeismicDesign)
                    {
                        return Beta_x;
                    }

                    // Elliptical form when NRd_s_l ≥ VRd_s_l; otherwise IsVRd_Red chooses between
                    // the linear sum and the elliptical form with reduced shear.
                    if (IsNRd_GreaterEqual_VRd()) return Beta_NM2_Vk2;
                    return !IsVRd_Red ? Beta_NM1_Vk1 : Beta_NM2_redV2;
                }

                return 0;
            }
        }

        public double Beta_NM2_redV2
        {
            get
            {
                if (IsInteractionNecessary())
                {
                    if (isSeismicDesign)
                    {
                        return Beta_x;
                    }

                    return Math.Pow(Math.Max(Nd.ValueSI / NRd_s_l.ValueSI, BetaMRds_flex), 2)
                        + Math.Pow(Vd.ValueSI / red_VRd_s_l.ValueSI, 2);
                }

                return 0;
            }
        }

        public double Beta
        {
            get
            {
                // Overall utilization is the largest single ratio; Beta_Interaction equals Beta_x,
                // so that value enters twice without effect.
                return Math.Max(Math.Max(Math.Max(Math.Max(Math.Max(BetaNRd_s_l, BetaVRd_s_l), Beta_Interaction), Beta_NM), Beta_x), BetaVsl_x);
            }
        }
        public double Beta_Interaction { get => Beta_x; }
        /// <summary>
        /// Eurocode. Not applicable in this case
        /// </summary>
        public double Alpha_eq { get => 1; }
        public double Alpha_gap { get; set; } = 1;



        /// <summary>
        /// Seismic resistances. Only NRd_s_l_eq, VRdsl_y_eq and VRdsl_x_eq are read by this class's
        /// ratios, and only when isSeismicDesign is true.
        /// </summary>
        public Pointload N0Rk_s_l_eq { get; } = Pointload.Create();
        public Pointload NRk_s_l_eq { get; } = Pointload.Create();
        public Pointload NRd_s_l_eq { get; } = Pointload.Create();
        public Pointload V0Rksl_y_eq { get; } = Pointload.Create();
        public Pointload VRksl_y_eq { get; } = Pointload.Create();
        public Pointload VRdsl_y_eq { get; } = Pointload.Create();
        public Pointload V0Rksl_x_eq { get; } = Pointload.Create();
        public Pointload VRksl_x_eq { get; } = Pointload.Create();
        public Pointload VRdsl_x_eq { get; } = Pointload.Create();
    }

}
