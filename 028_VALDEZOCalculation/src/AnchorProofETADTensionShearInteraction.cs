/*
 * Combines a tension proof, a shear proof and an optional second shear proof into interaction
 * checks. It reads their per-mode utilizations and forms combined values for the c, cp and sc
 * pairs. It then reports the largest utilization and an overall pass flag. Every property is
 * recomputed from the wrapped proofs on each read, and nothing is cached. The three-argument
 * constructor forwards null for the parallel-to-edge proof, which removes that proof from both
 * Beta and IsSuccessful.
 */
using System;

using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation
{
    internal class AnchorProofETADTensionShearInteraction : IAnchorProofETADTensionShearInteraction
    {
        ITensionAnchorProofETAD tensionProof;
        IShearAnchorProofETAD shearProof;
        IShearAnchorProofETAD shearParallelToEdgeAnchorProof;
        /// <summary>
        /// Set once by the constructor and read only by BetaNc15_BetaVc15 and
        /// BetaNc_BetaVc_Div_1dot2.
        /// </summary>
        bool isRotationallySoft = false;

        public AnchorProofETADTensionShearInteraction(bool isRotationallySoft, ITensionAnchorProofETAD tensionAnchorProof, IShearAnchorProofETAD shearAnchorProof) : this(isRotationallySoft, tensionAnchorProof, shearAnchorProof, null)
        {
        }

        public AnchorProofETADTensionShearInteraction(bool isRotationallySoft, ITensionAnchorProofETAD tensionAnchorProof, IShearAnchorProofETAD shearAnchorProof, IShearAnchorProofETAD shearParallelToEdgeAnchorProof)
        {
            this.tensionProof = tensionAnchorProof;
            this.shearProof = shearAnchorProof;
            this.shearParallelToEdgeAnchorProof = shearParallelToEdgeAnchorProof;
            this.isRotationallySoft = isRotationallySoft;
        }
        public IShearAnchorProofETAD ShearAnchorProof => shearProof;
        public ITensionAnchorProofETAD TensionAnchorProof => tensionProof;
        public IShearAnchorProofETAD ShearParallelToEdgeAnchorProof => shearParallelToEdgeAnchorProof;

        public double Beta
        {
            get
            {
                // Starting from 0 keeps Beta from ever being negative, even when every component
                // utilization is.
                double maxValue = 0;

                maxValue = Math.Max(maxValue, tensionProof.Beta_N_c);
                maxValue = Math.Max(maxValue, shearProof.Beta_V_c);
                // Interaction terms enter as the smaller of their two forms: the 1.5-power sum or
                // the linear sum divided by 1.2.
                maxValue = Math.Max(maxValue, MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2);

                maxValue = Math.Max(maxValue, shearProof.Beta_V_cp);
                maxValue = Math.Max(maxValue, MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2);

                maxValue = Math.Max(maxValue, tensionProof.Beta_N_sc);
                maxValue = Math.Max(maxValue, shearProof.Beta_V_sc);
                maxValue = Math.Max(maxValue, BetaNsc2_BetaVsc2);

                // Only consulted when the four-argument constructor got a parallel-to-edge proof;
                // it takes part in Beta and in IsSuccessful.
                if (shearParallelToEdgeAnchorProof != null)
                {
                    maxValue = Math.Max(maxValue, shearParallelToEdgeAnchorProof.Beta_V_c);
                }

                return maxValue;
            }
        }

        public double BetaNc_BetaVc
        {
            get
            {
                // The product gate returns 0 unless both utilizations are non-trivial. For
                // example, 0.6 and 0.5 give a product of 0.3, so the sum 1.1 is returned. Pure
                // tension with Beta_V_c = 0 gives 0, so no interaction is reported.
                if (tensionProof.Beta_N_c * shearProof.Beta_V_c > 0.001)
                {
                    return tensionProof.Beta_N_c + shearProof.Beta_V_c;
                }
                else
                {
                    return 0;
                }
            }
        }


        public double BetaNc15_BetaVc15
        {
            get
            {
                if (tensionProof.Beta_N_c * shearProof.Beta_V_c > 0.001)
                {
                    if (isRotationallySoft)
                    {
                        // CEN-TS, Formel (4.104)
                        return Math.Pow(tensionProof.Beta_N_c, 1.5) + Math.Pow(shearProof.Beta_V_c, 1.5);
                    }
                    else
                    {
                        // DiBt Richtlinien im Mauerwerksbau
                        return Math.Pow(tensionProof.Beta_N_c, 1.5) + Math.Pow(shearProof.Beta_V_c, 1.5);
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        public double BetaNc_BetaVc_Div_1dot2
        {
            get
            {
                // With the sum 1.1 from the example above, this gives 1.1 / 1.2 ≈ 0.917.
                if (isRotationallySoft)
                {
                    // CEN-TS, Formel (4.105)
                    return BetaNc_BetaVc / 1.2;
                }
                else
                {
                    // DiBt Richtlinien im Mauerwerksbau
                    return BetaNc_BetaVc / 1.2;
                }
            }
        }

        /// <summary>
        /// Example: Beta_N_c = 0.6 and Beta_V_c = 0.5 give 0.465 + 0.354 ≈ 0.818 against 0.917, so
        /// 0.818 is used. When the product gate fails, both forms are 0 and so is the minimum.
        /// </summary>
        public double MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2
        {
            get
            {
                // CEN-TS, Formel (4.103)
                return Math.Min(BetaNc15_BetaVc15, BetaNc_BetaVc_Div_1dot2);
            }
        }

        public double BetaNc_BetaVcp
        {
            get
            {
                // This is the same gate as BetaNc_BetaVc, but against Beta_V_cp and with the
                // threshold 0.0001.
                if (tensionProof.Beta_N_c * shearProof.Beta_V_cp > 0.0001)
                {
                    return tensionProof.Beta_N_c + shearProof.Beta_V_cp;
                }
                else
                {
                    return 0;
                }
            }
        }

        public double BetaNc15_BetaVcp15
        {
            get
            {
                if (tensionProof.Beta_N_c * shearProof.Beta_V_cp > 0.0001)
                {
                    return Math.Pow(tensionProof.Beta_N_c, 1.5) + Math.Pow(shearProof.Beta_V_cp, 1.5);
                }
                else
                {
                    return 0;
                }
            }
        }

        public double BetaNc_BetaVcp_Div_1dot2
        {
            get
            {
                return BetaNc_BetaVcp / 1.2;
            }
        }

        public double MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2
        {
            get
            {
                return Math.Min(BetaNc15_BetaVcp15, BetaNc_BetaVcp_Div_1dot2);
            }
        }

        public double BetaNsc2_BetaVsc2
        {
            get
            {
                // Quadratic interaction: 0.6 and 0.5 give 0.36 + 0.25 = 0.61. It is 0 under the
                // 0.001 product gate.
                if (tensionProof.Beta_N_sc * shearProof.Beta_V_sc > 0.001)
                {
                    return Math.Pow(tensionProof.Beta_N_sc, 2) + Math.Pow(shearProof.Beta_V_sc, 2);
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool IsSuccessful
        {
            get
            {
                // Passes only if each wrapped proof passes on its own and all three interaction
                // values stay strictly below the limit. The parallel-to-edge proof adds only its
                // own result, with no interaction term.
                return tensionProof.IsSuccessful &&
                shearProof.IsSuccessful &&
                (shearParallelToEdgeAnchorProof == null || shearParallelToEdgeAnchorProof.IsSuccessful) &&
                MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2 < ProgramProperties.MaxStressUtilization &&
                MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2 < ProgramProperties.MaxStressUtilization &&
                BetaNsc2_BetaVsc2 < ProgramProperties.MaxStressUtilization;
            }
        }

        /// <summary>
        /// Position comes from the tension proof alone.
        /// </summary>
        public Linear dx => tensionProof.dx;
    }
}
