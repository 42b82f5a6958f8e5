/*
 * Checks the interaction of tension and shear against the concrete failure modes. It collects
 * betas from the tension proof, the shear proof, the shear-parallel-to-edge proof and the
 * longitudinal proofs Vcp_x, Vc_x and Vc90_x. Missing proofs count as 0. Three checks (c11, c21,
 * c22) are each computed two ways, in a form with exponent 1.5 and in a linear form. Reinforcement
 * and seismic design decide which form becomes the utilization. Beta is the largest of the three
 * utilizations, and success requires each of them to stay below MaxStressUtilization. Both are
 * skipped when fewer than two contributions exist.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation;
using System;
using System.Linq;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Holds references only; each Beta is recomputed from the proofs on every read.
    /// </summary>
    internal class AnchorProofEOTA_Interaction_Concrete : IAnchorProofEOTA_Interaction_Concrete
    {
        private ITensionAnchorProofEOTA tensionProof;
        private IShearAnchorProofEOTA shearProof;
        private IShearAnchorProofEOTA shearParallelToEdgeAnchorProof;
        private bool isSeismicDesign;
        public AnchorProofEOTA_Interaction_Concrete(bool isRotationallySoft, ITensionAnchorProofEOTA tensionAnchorProof,
                                                    IShearAnchorProofEOTA shearAnchorProof,
                                                    IShearAnchorProofEOTA shearParallelToEdgeAnchorProof,
                                                    IAnchorMaxProofsEOTA maxProofs, bool isSeismicDesign)
        {
            this.tensionProof = tensionAnchorProof;
            this.shearProof = shearAnchorProof;
            this.shearParallelToEdgeAnchorProof = shearParallelToEdgeAnchorProof;
            Vcp_x = maxProofs.Vcp_x;
            Vc_x = maxProofs.Vc_x;
            Vc90_x = maxProofs.Vc90_x;
            this.isSeismicDesign = isSeismicDesign;
        }

        public bool IsSuccessful { 
            get 
            {
                // Without interaction the check passes, whatever the individual proofs report.
                if (!IsInteractionNecessary())
                {
                    return true;
                }

                return tensionProof.IsSuccessful && shearProof.IsSuccessful && Utilization_Beta_comp_c11_HAL < ProgramProperties.MaxStressUtilization && Utilization_Beta_comp_c21_HAL < ProgramProperties.MaxStressUtilization && Utilization_Beta_comp_c22_HAL < ProgramProperties.MaxStressUtilization; } }

        /// <summary>
        /// Returns 0 without interaction, so the Max in the caller falls to the rail check.
        /// </summary>
        public double Beta { get { if (!IsInteractionNecessary())
                {
                    return 0;
                }
                return Math.Max(Utilization_Beta_comp_c11_HAL,
                Math.Max(Utilization_Beta_comp_c21_HAL,
                Utilization_Beta_comp_c22_HAL)); } }

        public IVcp_xEOTA Vcp_x { get; private set; }
        public IVc_xEOTA Vc_x { get; private set; }
        public IVc90_xEOTA Vc90_x { get; private set; }

        public IShearAnchorProofEOTA ShearAnchorProof => shearProof;
        public ITensionAnchorProofEOTA TensionAnchorProof => tensionProof;
        public IShearAnchorProofEOTA ShearParallelToEdgeAnchorProof => shearParallelToEdgeAnchorProof;

        /// <summary>
        /// Vcp_x is not counted here; only the tension concrete beta, the shear pry-out beta (each
        /// above 0.001), and the presence of Vc_x and of Vc90_x count, and at least two of them are
        /// needed.
        /// </summary>
        private bool IsInteractionNecessary()
        {
            var counter = 0;
            if (tensionProof.Beta_N_c > 0.001)
            {
                counter++;
            }

            if (shearProof.Beta_V_cp > 0.001)
            {
                counter++;
            }

            if (Vc_x != null)
            {
                counter++;
            }

            if (Vc90_x != null)
            {
                counter++;
            }

            return counter > 1;
        }

        public Linear dx => tensionProof.dx;

        #region Beta

        /// <summary>
        /// The null-conditional reads let a missing proof contribute 0 instead of throwing.
        /// </summary>
        public double Beta_Np => tensionProof?.Beta_N_p ?? 0;

        public double Beta_Nc => tensionProof?.Beta_N_c ?? 0;

        public double Beta_Ncb => tensionProof?.Ncb?.Beta ?? 0;

        public double Beta_Vcp_y => shearProof?.Beta_V_cp ?? 0;

        public double Beta_Vc_y => shearProof?.Beta_V_c ?? 0;

        public double Beta_Vc_x90 => Vc90_x?.Beta ?? 0;

        public double Beta_Vcp_x => Vcp_x?.Beta ?? 0;

        public double Beta_Vc_x => Vc_x?.Beta ?? 0;
        public double Beta_Vc_y90 => shearParallelToEdgeAnchorProof?.Beta_V_c ?? 0;

        /// <summary>
        /// Reached only when NoReinforcement is false, so one of the two casts matches. The EOTAAUS
        /// reinforcement type is tested first.
        /// </summary>
        public double Beta_re_y => !NoReinforcement
            ? shearProof.SupplementaryReinforcement is ISupplementaryReinforcementEOTAAUS
                ? (shearProof.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS).Beta_re
                : (shearProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN).BetaA
            : 0;
        #endregion

        /// <summary>
        /// Reinforcement counts as present only when it implements one of the two known interfaces;
        /// a null shear proof or null reinforcement means none.
        /// </summary>
        private bool NoReinforcement => !(shearProof?.SupplementaryReinforcement is ISupplementaryReinforcementCEN)
                && shearProof?.SupplementaryReinforcement is ISupplementaryReinforcementEOTAAUS == false;

        /// <summary>
        /// Example without reinforcement: tension 0.5, Vcp_y 0.4, Vc_y 0.3, Vc_x90 0.2 and the
        /// other terms 0 give 0.354 + max(0.253, 0.164 + 0.089) = 0.607.
        /// </summary>
        public double Beta_comp_c11_HAL_Exp_15
        {
            get
            {
                // The largest of the three tension betas represents tension in every check.
                var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);
                
                if (NoReinforcement)
                {
                    var factor2 = Math.Pow(Beta_Vcp_y, 1.5) + Math.Pow(Beta_Vcp_x, 1.5);
                    var factor3 = Math.Pow(Beta_Vc_y, 1.5) + Math.Pow(Beta_Vc_x90, 1.5);
                    return Math.Pow(factor1, 1.5) + Math.Max(factor2, factor3);
                }
                else
                {
                    //wenn Bewehrung vorhanden, dann wird aus den Interaktionsgleihungen für die
                    //Querzuglasten mit und ohne Bewehrung die Bewehrung turch den Term Bewehrungsauslastung ersetzt (zwischendruch wird der Betrag der
                    //Querzuglasten durch die Erhöhung der Unsicherheit um 1.2 reduziert und in der äußeren Potenz wird wieder 2/3 benutzt)
                    var factor2 = Math.Pow(Beta_Vcp_y, 1.5) + Math.Pow(Beta_Vcp_x, 1.5);
                    // Taking the 2/3 root brings the shear term back to a linear scale. The
                    // tension term is not raised either, so the result is already a utilization
                    // and Utilization_Beta_comp_c11_HAL_Exp_15 passes it through unchanged.
                    factor2 = Math.Pow(factor2, 2.0 / 3);
                    return factor1 + Math.Max(factor2, Beta_re_y);
                }
            }
        }

        /// <summary>
        /// With reinforcement, only the seismic case has a linear form.
        /// </summary>
        public double Beta_comp_c11_HAL_Exp_1
        {
            get
            {
                if (NoReinforcement)
                {
                    var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);
                    var factor2 = Beta_Vcp_y + Beta_Vcp_x;
                    var factor3 = Beta_Vc_y + Beta_Vc_x90;
                    return factor1 + Math.Max(factor2, factor3);
                }
                else if (isSeismicDesign)
                {
                    var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);
                    var factor2 = Beta_Vcp_y + Beta_Vcp_x;
                    return factor1 + Math.Max(factor2, Beta_re_y);
                }

                // This path is reachable only with reinforcement outside seismic design. The
                // utilization then selects the 1.5 form, so this NaN is not the one reported.
                return double.NaN;
            }
        }

        /// <summary>
        /// A raw combined value; the reported utilization comes from Utilization_Beta_comp_c11_HAL.
        /// </summary>
        public double Beta_comp_c11_HAL => NoReinforcement ? Math.Min(Beta_comp_c11_HAL_Exp_15, Beta_comp_c11_HAL_Exp_1) : Beta_comp_c11_HAL_Exp_15;


        /// <summary>
        /// Without reinforcement the 2/3 root turns the 1.5-power sum into a utilization: 0.607
        /// becomes about 0.717.
        /// </summary>
        public double Utilization_Beta_comp_c11_HAL_Exp_15 => NoReinforcement ? Math.Pow(Beta_comp_c11_HAL_Exp_15, 2.0 / 3) : Beta_comp_c11_HAL_Exp_15;

        /// <summary>
        /// Outside seismic design the linear form is divided by 1.2; seismic design takes it
        /// unscaled.
        /// </summary>
        public double Utilization_Beta_comp_c11_HAL_Exp_1 => isSeismicDesign ? Beta_comp_c11_HAL_Exp_1: !NoReinforcement ? double.NaN : Beta_comp_c11_HAL_Exp_1 / 1.2;

        /// <summary>
        /// Non-seismic without reinforcement takes the smaller of the two forms. In the example,
        /// the root form gives 0.717 and the linear form gives 0.5 + 0.5 = 1.0, and 1.0 / 1.2 =
        /// 0.833, so the result is 0.717.
        /// </summary>
        public double Utilization_Beta_comp_c11_HAL => isSeismicDesign 
            ? Utilization_Beta_comp_c11_HAL_Exp_1
            : NoReinforcement ? Math.Min(
            Utilization_Beta_comp_c11_HAL_Exp_15,
            Utilization_Beta_comp_c11_HAL_Exp_1) : Utilization_Beta_comp_c11_HAL_Exp_15;

        /// <summary>
        /// A negative direction assigns the x-components to c21, and a positive one to c22. A zero
        /// direction or a null Vcp_x drops them from both checks.
        /// </summary>
        public bool VxInDirectionOf_c21 => Vcp_x != null && Vcp_x.Vx_Direction < 0;

        /// <summary>
        /// Unlike c11, the edge term pairs Vc_x with the parallel-to-edge shear beta Beta_Vc_y90.
        /// </summary>
        public double Beta_comp_c21_HAL_Exp_15
        {
            get
            {
                var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);


                if (NoReinforcement)
                {
                    var factor2_Vcp_x = VxInDirectionOf_c21 ? Beta_Vcp_x : 0;
                    var factor2 = Math.Pow(Beta_Vcp_y, 1.5) + Math.Pow(factor2_Vcp_x, 1.5);

                    var factor3_Vc_x = VxInDirectionOf_c21 ? Beta_Vc_x : 0;
                    var factor3 = Math.Pow(factor3_Vc_x, 1.5) + Math.Pow(Beta_Vc_y90, 1.5);

                    return Math.Pow(factor1, 1.5) + Math.Max(factor2, factor3);
                }
                else
                {
                    //wenn Bewehrung vorhanden, dann wird aus den Interaktionsgleihungen für die
                    //Querzuglasten mit und ohne Bewehrung die Bewehrung turch den Term Bewehrungsauslastung ersetzt (zwischendruch wird der Betrag der
                    //Querzuglasten durch die Erhöhung der Unsicherheit um 1.2 reduziert und in der äußeren Potenz wird wieder 2/3 benutzt)
                    var factor2_Vcp_x = VxInDirectionOf_c21 ? Beta_Vcp_x : 0;
                    var factor2 = Math.Pow(Beta_Vcp_y, 1.5) + Math.Pow(factor2_Vcp_x, 1.5);
                    factor2 = Math.Pow(factor2, 2.0 / 3);

                    // Psi_reV is floored at 1.2 before it divides the edge terms: a Psi_reV of 1.0
                    // becomes 1.2, and Beta_Vc_y90 0.6 becomes 0.5.
                    var psi_re_V = Math.Max(shearProof.Psi_reV, 1.2);
                    var factor3_Vc_x = VxInDirectionOf_c21 ? Beta_Vc_x : 0;
                    var factor3 = Math.Pow(factor3_Vc_x / psi_re_V, 1.5) + Math.Pow(Beta_Vc_y90 / psi_re_V, 1.5);
                    factor3 = Math.Pow(factor3, 2.0 / 3);

                    return factor1 + Math.Max(factor2, factor3);
                }
            }
        }

        /// <summary>
        /// The seismic branch with reinforcement divides the edge terms by the floored psi_re_V, as
        /// the 1.5 form does.
        /// </summary>
        public double Beta_comp_c21_HAL_Exp_1
        {
            get
            {
                if (NoReinforcement)
                {
                    var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);

                    var factor2_Vcp_x = VxInDirectionOf_c21 ? Beta_Vcp_x : 0;
                    var factor2 = Beta_Vcp_y + factor2_Vcp_x;

                    var factor3_Vc_x = VxInDirectionOf_c21 ? Beta_Vc_x : 0;
                    var factor3 = factor3_Vc_x + Beta_Vc_y90;

                    return factor1 + Math.Max(factor2, factor3);
                }
                else if (isSeismicDesign)
                {
                    var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);

                    var factor2_Vcp_x = VxInDirectionOf_c21 ? Beta_Vcp_x : 0;
                    var factor2 = Beta_Vcp_y + factor2_Vcp_x;

                    var factor3_Vc_x = VxInDirectionOf_c21 ? Beta_Vc_x : 0;
                    var psi_re_V = Math.Max(shearProof.Psi_reV, 1.2);
                    var factor3 = factor3_Vc_x / psi_re_V + Beta_Vc_y90 / psi_re_V;

                    return factor1 + Math.Max(factor2, factor3);
                }

                // Same rule as for c11: the 1.5 form is chosen whenever this NaN path applies.
                return double.NaN;
            }
        }

        /// <summary>
        /// A raw combined value; the reported utilization comes from Utilization_Beta_comp_c21_HAL.
        /// </summary>
        public double Beta_comp_c21_HAL => NoReinforcement ? Math.Min(Beta_comp_c21_HAL_Exp_15, Beta_comp_c21_HAL_Exp_1) : Beta_comp_c21_HAL_Exp_15;

        /// <summary>
        /// Without reinforcement the 1.5 form needs the 2/3 root. With reinforcement it is already
        /// linear.
        /// </summary>
        public double Utilization_Beta_comp_c21_HAL_Exp_15 => NoReinforcement ? 
            Math.Pow(Beta_comp_c21_HAL_Exp_15, 2.0 / 3) : Beta_comp_c21_HAL_Exp_15;

        public double Utilization_Beta_comp_c21_HAL_Exp_1 => isSeismicDesign ? Beta_comp_c21_HAL_Exp_1 : !NoReinforcement ? double.NaN : Beta_comp_c21_HAL_Exp_1 / 1.2;

        /// <summary>
        /// The selection follows the same rules as for c11.
        /// </summary>
        public double Utilization_Beta_comp_c21_HAL => isSeismicDesign 
            ? Utilization_Beta_comp_c21_HAL_Exp_1 
            : NoReinforcement ? Math.Min(
            Utilization_Beta_comp_c21_HAL_Exp_15,
            Utilization_Beta_comp_c21_HAL_Exp_1) : Utilization_Beta_comp_c21_HAL_Exp_15;

        /// <summary>
        /// Mirrors c21 for a positive direction of Vcp_x.
        /// </summary>
        public bool VxInDirectionOf_c22 => Vcp_x != null && Vcp_x.Vx_Direction > 0;

        /// <summary>
        /// Same formulas as c21; only the direction test differs.
        /// </summary>
        public double Beta_comp_c22_HAL_Exp_15
        {
            get
            {
                var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);

                if (NoReinforcement)
                {
                    var factor2_Vcp_x = VxInDirectionOf_c22 ? Beta_Vcp_x : 0;
                    var factor2 = Math.Pow(Beta_Vcp_y, 1.5) + Math.Pow(factor2_Vcp_x, 1.5);

                    var factor3_Vc_x = VxInDirectionOf_c22 ? Beta_Vc_x : 0;
                    var factor3 = Math.Pow(factor3_Vc_x, 1.5) + Math.Pow(Beta_Vc_y90, 1.5);

                    return Math.Pow(factor1, 1.5) + Math.Max(factor2, factor3);
                }
                else
                {
                    //wenn Bewehrung vorhanden, dann wird aus den Interaktionsgleihungen für die
                    //Querzuglasten mit und ohne Bewehrung die Bewehrung turch den Term Bewehrungsauslastung ersetzt (zwischendruch wird der Betrag der
                    //Querzuglasten durch die Erhöhung der Unsicherheit um 1.2 reduziert und in der äußeren Potenz wird wieder 2/3 benutzt)
                    var factor2_Vcp_x = VxInDirectionOf_c22 ? Beta_Vcp_x : 0;
                    var factor2 = Math.Pow(Beta_Vcp_y, 1.5) + Math.Pow(factor2_Vcp_x, 1.5);
                    factor2 = Math.Pow(factor2, 2.0 / 3);

                    var psi_re_V = Math.Max(shearProof.Psi_reV, 1.2);
                    var factor3_Vc_x = VxInDirectionOf_c22 ? Beta_Vc_x : 0;
                    var factor3 = Math.Pow(factor3_Vc_x / psi_re_V, 1.5) + Math.Pow(Beta_Vc_y90 / psi_re_V, 1.5);
                    factor3 = Math.Pow(factor3, 2.0 / 3);

                    return factor1 + Math.Max(factor2, factor3);
                }
            }
        }

        /// <summary>
        /// Same formulas as c21; only the direction test differs.
        /// </summary>
        public double Beta_comp_c22_HAL_Exp_1
        {
            get
            {
                if (NoReinforcement)
                {
                    var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);

                    var factor2_Vcp_x = VxInDirectionOf_c22 ? Beta_Vcp_x : 0;
                    var factor2 = Beta_Vcp_y + factor2_Vcp_x;

                    var factor3_Vc_x = VxInDirectionOf_c22 ? Beta_Vc_x : 0;
                    var factor3 = factor3_Vc_x + Beta_Vc_y90;

                    return factor1 + Math.Max(factor2, factor3);
                }
                else if (isSeismicDesign)
                {
                    var factor1 = Math.Max(Math.Max(Beta_Np, Beta_Nc), Beta_Ncb);

                    var factor2_Vcp_x = VxInDirectionOf_c22 ? Beta_Vcp_x : 0;
                    var factor2 = Beta_Vcp_y + factor2_Vcp_x;

                    var factor3_Vc_x = VxInDirectionOf_c22 ? Beta_Vc_x : 0;
                    var psi_re_V = Math.Max(shearProof.Psi_reV, 1.2);
                    var factor3 = factor3_Vc_x / psi_re_V + Beta_Vc_y90 / psi_re_V;

                    return factor1 + Math.Max(factor2, factor3);
                }

                return double.NaN;
            }
        }

        /// <summary>
        /// Unlike the raw c11 and c21 values, this one takes the linear form under seismic design.
        /// </summary>
        public double Beta_comp_c22_HAL => isSeismicDesign ? Beta_comp_c22_HAL_Exp_1 : NoReinforcement ? Math.Min(Beta_comp_c22_HAL_Exp_15, Beta_comp_c22_HAL_Exp_1) : Beta_comp_c22_HAL_Exp_15;

        public double Utilization_Beta_comp_c22_HAL_Exp_15 => NoReinforcement ? Math.Pow(Beta_comp_c22_HAL_Exp_15, 2.0 / 3) : Beta_comp_c22_HAL_Exp_15;

        /// <summary>
        /// Seismic design takes the linear form unscaled. Otherwise it is divided by 1.2, with NaN
        /// when reinforcement is present.
        /// </summary>
        public double Utilization_Beta_comp_c22_HAL_Exp_1 => isSeismicDesign ? Beta_comp_c22_HAL_Exp_1 : !NoReinforcement ? double.NaN : Beta_comp_c22_HAL_Exp_1 / 1.2;

        /// <summary>
        /// Feeds Beta and IsSuccessful together with the c11 and c21 utilizations.
        /// </summary>
        public double Utilization_Beta_comp_c22_HAL => isSeismicDesign
            ?  Utilization_Beta_comp_c22_HAL_Exp_1
            : NoReinforcement 
                ? Math.Min(
            Utilization_Beta_comp_c22_HAL_Exp_15,
            Utilization_Beta_comp_c22_HAL_Exp_1)
                : Utilization_Beta_comp_c22_HAL_Exp_15;
    }
}
