using SellaVia.Measurement;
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
    internal class LocalFlexureOfLipsBoltProofEOTAAUS : LocalFlexureOfLipsBoltProofEOTA
    {
        /// <summary>
        /// This variant is always non-seismic with a partial factor of 1.8.
        /// </summary>
        public LocalFlexureOfLipsBoltProofEOTAAUS() : base(false, 1.8)
        {

        }
        public override bool IsVRd_Red
        {
            get
            {
                // (g) For symmetrical connecions and when, for other situations, NRd_s_l ≥ VRd_s_l, the interaction criterion may be determined from the elliptical equation:
                if (IsNRd_GreaterEqual_VRd()) return false;
                double Vd_VRd = Vd.ValueSI / VRd_s_l.ValueSI;
                // A is the positive root of A^2 - (V + NM)A - BetaVsl_x^2 = 0, with V = Vd/VRd_s_l
                // and NM = Beta_NM, the modified interaction rule for this variant.
                var A = (Math.Sqrt(Math.Pow(Vd_VRd, 2) + (2 * Beta_NM * Vd_VRd) + 4 * Math.Pow(BetaVsl_x, 2) + Math.Pow(Beta_NM, 2)) + Vd_VRd + Beta_NM) / 2;
                // B is the elliptical form with lip shear; the larger of the unreduced and reduced
                // shear terms is used.
                var B = Math.Sqrt(Math.Max(Beta_NM2_Vk2, Beta_NM2_redV2) + Math.Pow(BetaVsl_x, 2));
                return A > B;
            }
        }


        /// <summary>
        /// 5.1.19.2.2 (c)
        /// </summary>
        override public double Beta_xsl
        {
            get
            {
                if (VRdsl_x.get_Value(Pointload.kN) == 0)
                {
                    if (Math.Abs(Vcb_Ed_x.get_Value(Pointload.kN)) < .0001) return 1;
                    return Double.PositiveInfinity;
                }

                // Australian Harmnonisation.
                // 5.12.19.2.2 (g)
                return 1 - Math.Pow(BetaVsl_x, 2);
            }
        }

        /// <summary>
        /// 5.1.19.2.2 (c)
        /// </summary>
        override public double Beta_x
        {
            get
            {
                if (IsInteractionNecessary())
                {
                    if (Double.IsInfinity(Beta_xsl)) return Double.PositiveInfinity;

                    // When k13 is 2 the elliptical form governs, taking the larger of the two
                    // shear variants.
                    if (Math.Abs(k13-2) < .0001) return Math.Sqrt(Math.Max(Beta_NM2_Vk2, Beta_NM2_redV2) + Math.Pow(BetaVsl_x, 2));

                    // 5.12.19.2.2 (g)
                    return (Math.Sqrt(Math.Pow(Beta_Vy, 2) + (2 * Beta_NM * Beta_Vy) + 4 * Math.Pow(BetaVsl_x, 2) + Math.Pow(Beta_NM, 2)) + Beta_Vy + Beta_NM) / 2;
                }
                return 0;
            }
        }
    }
}
