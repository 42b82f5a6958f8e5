/*
 * Runs the concrete anchor checks for one rail at one position dx. For every anchor it gets a
 * tension proof and a shear proof from the two proof cores, and for the first or last anchor near
 * an end edge it also gets a shear proof parallel to that edge. Each anchor's results are written
 * onto the anchor's proof object, kept as per-anchor maxima across calls, folded into a rail-wide
 * utilization record and, when CSV reporting is enabled, written as one semicolon-separated row.
 * After the anchor loop the fire, fatigue and supplementary-reinforcement strategies run for the
 * same rail and dx, and only then is the record's overall Beta taken as the maximum of its parts.
 * The record is held in a field that each public Proof call replaces, so the private helpers
 * depend on Proof having set it first.
 */
using SellaVia.ExcelReport.Contracts;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace VALDEZO.Calculation.Strategies {
    /// <summary>
    /// Holds one tension core and one shear core that are reused for every anchor of every rail
    /// passed in, plus the rail-wide utilization record of the call in progress.
    /// </summary>
    internal class AnchorProofStrategy : Common.IAnchorProofStrategy {
        private IFactoryService factoryService;

        #region AnchorProofStrategie elements

        /// <summary>
        /// Shared proof cores: each anchor result is produced by calling Proof on these same
        /// instances, so any state set on them, such as the shear core's ParallelToEdge flag,
        /// carries over to the next call until it is reset.
        /// </summary>
        private TensionAnchorProofCore tensionLoadsConcreteProofCore;
        private ShearAnchorProofCore shearLoadsConcreteProofCore;

        #endregion

        private IValueService valueService;

        /// <summary>
        /// Handed to the supplementary-reinforcement strategy just before its Proof runs, so
        /// setting it after Proof has started has no effect on that call.
        /// </summary>
        public ICalculationModel CalculationModel { get; set; }

        #region constructor

        private IApplicationService applicationService;
        private ISupplementaryReinforcementStrategy supplementaryReinforcementStrategy;
        private IFireExposureAnchorProofStrategy fireExposureAnchorProofStrategy;
        private IFatigueLoadungAnchorProofStrategy fatigueLoadungAnchorProofStrategy;
        /// <summary>
        /// Utilization record of the current Proof call; it is replaced at the start of each call
        /// and then updated by SetOccupancyRateAnchor and SetOccupancyRate.
        /// </summary>
        private RailOccupancyRateETAD occupancyRate;
        public List<ISupplementaryReinforcement> ExistingReinforcement { get; set; }

        /// <summary>
        /// Resolves the factory and value services once and builds the proof cores and the three
        /// sub-strategies from the same application service, so they all work against one service
        /// container.
        /// </summary>
        public AnchorProofStrategy(IApplicationService applicationService) {
            this.factoryService = applicationService.GetService<IFactoryService>();
            this.valueService = applicationService.GetService<IValueService>();

            this.tensionLoadsConcreteProofCore = new TensionAnchorProofCore(applicationService);
            this.shearLoadsConcreteProofCore = new ShearAnchorProofCore(applicationService);
            this.supplementaryReinforcementStrategy = new SupplementaryReinforcementAnyAnchorStrategy(applicationService);

            this.fireExposureAnchorProofStrategy = new FireExposureAnchorProofStrategy(applicationService);
            this.fatigueLoadungAnchorProofStrategy = new FatigueLoadungAnchorProofStrategy(applicationService);

            this.applicationService = applicationService;
        }
        #endregion

        #region LoadAnchorProofStrategie - Load Proof 
        /// <summary>
        /// In the reinforced concrete, a shear force parallel to edge calculation is performed when the projection of the "shear wave body"
        /// is cut at the edge of the concrete member.
        /// </summary>
        private IShearAnchorProofETAD ProofParalellToEdge(IPosition pos, IRail rail, List<double> shearAnchorReactions, List<double> anchorPositions, ITensionAnchorProofETAD nRkc_ShearAnchorProof, double fckCube, double c_crN, double alpha_p, double psi_reV, int anchorNumber) {

            //für die verankerung am ende prüfen ( vertex der verankerung liegt außerhalb der geometrie)
            if ((anchorNumber == 0) || (anchorNumber == rail.Anchors.Count - 1)) {
                // The flag is switched on only for the parallel-to-edge call below and switched
                // off again before returning, so the regular shear proofs in Proof run without it.
                this.shearLoadsConcreteProofCore.ParallelToEdge = true;
                // Stays -1 when the matching end edge flag is off, and that value goes to the
                // shear core unchanged.
                double edge = -1d;

                if (anchorNumber == 0) {
                    if (pos.Geometry.EdgeE1) {
                        // Distance from the first anchor to edge e1 is the edge offset plus the
                        // anchor's x along the rail, e.g. e1 = 50 mm and x = 25 mm give 75 mm.
                        edge = pos.Geometry.e1[Linear.mm] + rail.Anchors[anchorNumber].x[Linear.mm];
                    }
                } else {
                    if (pos.Geometry.EdgeE2) {
                        // For the last anchor the distance is measured from the rail end: e2 = 50
                        // mm, rail length 1000 mm and x = 975 mm give 50 + 1000 - 975 = 75 mm.
                        edge = pos.Geometry.e2[Linear.mm] + rail.Properties.Length[Linear.mm] - rail.Anchors[anchorNumber].x[Linear.mm];
                    }
                }

                double hef = rail.Properties.hef[Linear.mm];

                // This large value is kept for a side edge whose flag is off, so both side
                // distances always carry a number into the shear core.
                double edgeC11 = 1.7976931348623156e+305;
                double edgeC12 = 1.7976931348623156e+305;
                if (pos.Geometry.EdgeC11) {
                    edgeC11 = pos.Geometry.c11[Linear.mm];
                }
                if (pos.Geometry.EdgeC12) {
                    edgeC12 = pos.Geometry.c12[Linear.mm];
                }

                // The tension resistance NRk_c from the tension proof is passed in, and the final
                // argument true requests the parallel-to-edge variant; the regular shear proof in
                // Proof passes false.
                IShearAnchorProofETAD vRkc_ShearAnchorProof_Parellel = this.shearLoadsConcreteProofCore.Proof(rail, this.applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[pos.Material.Concrete].GammaMc, nRkc_ShearAnchorProof.NRk_c[Pointload.N], fckCube, pos.Geometry.ComponentThickness[Linear.mm], hef, edge, edgeC11, edgeC12, alpha_p, psi_reV, anchorPositions, shearAnchorReactions, anchorNumber, true);

                // A direct cast, so it throws InvalidCastException if the anchor's Proof is not an
                // IAnchorProofETAD.
                IAnchorProofETAD anchorProof = (IAnchorProofETAD)rail.Anchors[anchorNumber].Proof;
                // The stored parallel proof is replaced only when the new one gives a higher ratio
                // of reaction to the smaller of VRd_c and VRd_cp. With a 10 kN reaction, a new
                // minimum of 20 kN (0.5) replaces a stored minimum of 25 kN (0.4).
                if (anchorProof.ShearParallelToEdgeAnchorProof == null) {
                    anchorProof.ShearParallelToEdgeAnchorProof = vRkc_ShearAnchorProof_Parellel;
                } else if (shearAnchorReactions[anchorNumber] / Math.Min(vRkc_ShearAnchorProof_Parellel.VRd_c[Pointload.N], vRkc_ShearAnchorProof_Parellel.VRd_cp[Pointload.N]) > shearAnchorReactions[anchorNumber] / Math.Min(anchorProof.ShearParallelToEdgeAnchorProof.VRd_c[Pointload.N], anchorProof.ShearParallelToEdgeAnchorProof.VRd_cp[Pointload.N])) {
                    anchorProof.ShearParallelToEdgeAnchorProof = vRkc_ShearAnchorProof_Parellel;
                }
                this.shearLoadsConcreteProofCore.ParallelToEdge = false;
                return vRkc_ShearAnchorProof_Parellel;
            }
            // Anchors other than the first and last get no parallel proof, and callers must handle
            // null.
            return null;
        }

        private void SetMaxProof(IPosition pos, IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx, int anchorIndex, ITensionAnchorProofETAD tensionProof, IShearAnchorProofETAD shearProof, IShearAnchorProofETAD shearParallelToEdgeAnchorProof) {
            // The anchor's Proof must be an IAnchorProofETAD; otherwise the as-cast yields null
            // and the next line throws.
            IAnchorProofETAD proof = rail.Anchors[anchorIndex].Proof as IAnchorProofETAD;

            // These fields are overwritten on every call, so they always show the latest dx, not
            // the governing one; the governing values are kept by SetMaxEffectProof.
            proof.dx[Linear.mm] = dx;
            proof.NaEd[Pointload.N] = tensionAnchorReactions[anchorIndex];
            proof.VaEd[Pointload.N] = shearAnchorReactions[anchorIndex];
            proof.ShearAnchorProof = shearProof;
            proof.TensionAnchorProof = tensionProof;
            // Records whether the current position's loads use smooth rotation, taken from the
            // position passed in by Proof.
            proof.IsRotationallySoft = pos.Loads.IsSmoothRotation;

            // Runs after the latest values are set, and hands the same proofs on so the per-anchor
            // maxima can be compared against them.
            SetMaxEffectProof(rail,tensionAnchorReactions,shearAnchorReactions,dx,anchorIndex,tensionProof,shearProof,shearParallelToEdgeAnchorProof);
        }

        private void SetMaxEffectProof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx, int anchorIndex, ITensionAnchorProofETAD tensionProof, IShearAnchorProofETAD shearProof, IShearAnchorProofETAD shearParallelToEdgeAnchorProof) {
            // MaxProofs persists on the anchor across Proof calls for different dx, so each check
            // below keeps the worst result seen over all positions.
            IAnchorMaxProofsETAD proof = ((IAnchorProofETAD)rail.Anchors[anchorIndex].Proof).MaxProofs;
            // The position is read from the view controller here rather than taken as a parameter;
            // it is used only for the smooth-rotation flag of the interaction objects.
            IPosition pos = (this.applicationService.GetService<IViewController>().Model as IPosition);

            // The combined interaction including the parallel proof is always computed, and the
            // object replaces the stored one only when its Beta is higher, so the first call
            // always fills it.
            AnchorProofETADTensionShearInteraction beta = new AnchorProofETADTensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof, shearParallelToEdgeAnchorProof);
            if ((proof.Beta == null) || (proof.Beta.Beta < beta.Beta)) {
                proof.Beta = beta;
            }

            // Utilizations of 0.0001 or less are ignored, so a check that is not loaded never
            // becomes the governing stored proof for that failure mode.
            if (tensionProof.Beta_N_cp > 0.0001) {
                if ((proof.N_cp == null) || (proof.N_cp.Beta_N_cp < tensionProof.Beta_N_cp)) {
                    proof.N_cp = tensionProof;
                }
            }

            if (tensionProof.Beta_N_sc > 0.0001) {
                if ((proof.N_sc == null) || (proof.N_sc.Beta_N_sc < tensionProof.Beta_N_sc)) {
                    proof.N_sc = tensionProof;
                }
            }

            if (tensionProof.Beta_N_c > 0.0001) {
                if ((proof.N_c == null) || (proof.N_c.Beta_N_c < tensionProof.Beta_N_c)) {
                    proof.N_c = tensionProof;
                }
            }

            if (shearProof.Beta_V_cp > 0.0001) {
                if ((proof.V_cp == null) || (proof.V_cp.Beta_V_cp < shearProof.Beta_V_cp)) {
                    proof.V_cp = shearProof;
                }
            }

            if (shearProof.Beta_V_sc > 0.0001) {
                if ((proof.V_sc == null) || (proof.V_sc.Beta_V_sc < shearProof.Beta_V_sc)) {
                    proof.V_sc = shearProof;
                }
            }

            if (shearProof.Beta_V_c > 0.0001) {
                if ((proof.V_c == null) || (proof.V_c.Beta_V_c < shearProof.Beta_V_c)) {
                    proof.V_c = shearProof;
                }
            }

            // Interaction objects are built only when both partners are above the threshold; each
            // is compared by its own governing expression, the smaller of the 1.5-power sum and
            // the linear sum divided by 1.2 for concrete, and the squared sum for the steel pair.
            if (tensionProof.Beta_N_c > 0.0001 && shearProof.Beta_V_cp > 0.0001) {
                AnchorProofETADTensionShearInteraction beta1 = new AnchorProofETADTensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof);
                if ((proof.Nc_Vcp_Interaction == null) || (proof.Nc_Vcp_Interaction.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2 < beta1.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2)) {
                    proof.Nc_Vcp_Interaction = beta1;
                }
            }

            if (tensionProof.Beta_N_c > 0.0001 && shearProof.Beta_V_c > 0.0001) {
                AnchorProofETADTensionShearInteraction beta2 = new AnchorProofETADTensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof);
                if ((proof.Nc_Vc_Interaction == null) || (proof.Nc_Vc_Interaction.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2 < beta2.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2)) {
                    proof.Nc_Vc_Interaction = beta2;
                }
            }

            if (tensionProof.Beta_N_sc > 0.0001 && shearProof.Beta_V_sc > 0.0001) {
                AnchorProofETADTensionShearInteraction beta3 = new AnchorProofETADTensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof);
                if ((proof.Nsc_Vsc_Interaction == null) || (proof.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2 < beta3.BetaNsc2_BetaVsc2)) {
                    proof.Nsc_Vsc_Interaction = beta3;
                }
            }

            // The parallel-to-edge results exist only for end anchors close to an edge, so both
            // the null check and the threshold must pass before they are compared.
            if ((shearParallelToEdgeAnchorProof != null) && (shearParallelToEdgeAnchorProof.Beta_V_c > 0.0001)) {
                if ((proof.V_c_90 == null) || (proof.V_c_90.Beta_V_c < shearParallelToEdgeAnchorProof.Beta_V_c)) {
                    proof.V_c_90 = shearParallelToEdgeAnchorProof;
                }
            }

            if ((shearParallelToEdgeAnchorProof != null) && (tensionProof.Beta_N_c > 0.0001 && shearParallelToEdgeAnchorProof.Beta_V_c > 0.0001)) {
                AnchorProofETADTensionShearInteraction beta4 = new AnchorProofETADTensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearParallelToEdgeAnchorProof);
                if ((proof.Nc_Vc90_Interaction == null) || (proof.Nc_Vc90_Interaction.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2 < beta4.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2)) {
                    proof.Nc_Vc90_Interaction = beta4;
                }
            }
        }

        #endregion

        /// <summary>
        /// Csv Protocol
        /// </summary>
        private void CSVProtocol(int anchorIndex, ITensionAnchorProofETAD tensionProof, IShearAnchorProofETAD shearProof, IShearAnchorProofETAD shearParallelToEdgeAnchorProof) {
            // Returns at once when no CSV reporting service is registered or it is disabled, so
            // the protocol has no effect on the calculation.
            VALDEZO.Contracts.ICSVReportingService csvReporting = this.applicationService.GetService<VALDEZO.Contracts.ICSVReportingService>();
            if ((csvReporting == null) || (!csvReporting.Enabled)) {
                return;
            }

            // Each anchor starts a new row, and the column order must stay in step with whatever
            // header the reporting service writes.
            csvReporting.AppendLine();
            // Anchor numbers in the protocol are one-based, so index 0 prints as 1.
            csvReporting.Append(string.Format("{0};", anchorIndex + 1));
            // The format 0.### prints up to three decimals and drops trailing zeros, e.g. 12.34567
            // prints as 12.346 and 5.0 as 5, using the current culture's decimal separator;
            // lengths are in mm and forces in kN.
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.dx[Linear.mm]));

            csvReporting.Append(string.Format("{0:0.###};", tensionProof.NaEd[Pointload.kN]));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.VaEd[Pointload.kN]));

            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Alfa_ch));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Alfa_cN));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Alfa_eN));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Alfa_sN));

            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Beta_N_c));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Beta_N_cp));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Beta_N_sc));

            csvReporting.Append(string.Format("{0:0.###};", tensionProof.C_cr_N[Linear.mm]));

            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Hef[Linear.mm]));

            csvReporting.Append(string.Format("{0:0.###};", tensionProof.N0Rk_c[Pointload.kN]));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.NRd_c[Pointload.kN]));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.NRd_cp[Pointload.kN]));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.NRd_sc[Pointload.kN]));

            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Psi_reN));
            csvReporting.Append(string.Format("{0:0.###};", tensionProof.Psi_ucr_N));

            csvReporting.Append(string.Format("{0:0.###};", tensionProof.S_cr_N[Linear.mm]));

            csvReporting.Append(string.Format("{0:0.###};", shearProof.Alfa_90V));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.Alfa_cV));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.Alfa_hV));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.Alfa_p));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.Alfa_sV));

            csvReporting.Append(string.Format("{0:0.###};", shearProof.Beta_V_c));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.Beta_V_cp));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.Beta_V_sc));

            csvReporting.Append(string.Format("{0:0.###};", shearProof.C_cr_V[Linear.mm]));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.c1_[Linear.mm]));

            csvReporting.Append(string.Format("{0:0.###};", shearProof.H_cr_V[Linear.mm]));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.K5));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.Psi_reV));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.S_cr_V[Linear.mm]));

            csvReporting.Append(string.Format("{0:0.###};", shearProof.NRk_c[Pointload.kN]));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.V0Rk_c[Pointload.kN]));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.VRd_c[Pointload.kN]));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.VRd_cp[Pointload.kN]));
            csvReporting.Append(string.Format("{0:0.###};", shearProof.VRd_sc[Pointload.kN]));

            // Interaction values are computed anew for the protocol from the regular tension and
            // shear proofs, without the parallel proof.
            AnchorProofETADTensionShearInteraction beta = new AnchorProofETADTensionShearInteraction(((this.applicationService.GetService<IViewController>().Model as IPosition).Loads.IsSmoothRotation), tensionProof, shearProof);
            csvReporting.Append(string.Format("{0:0.###};", beta.BetaNc_BetaVc));
            csvReporting.Append(string.Format("{0:0.###};", beta.BetaNc_BetaVcp));
            csvReporting.Append(string.Format("{0:0.###};", beta.BetaNc15_BetaVc15));
            csvReporting.Append(string.Format("{0:0.###};", beta.BetaNc15_BetaVcp15));
            csvReporting.Append(string.Format("{0:0.###};", beta.BetaNsc2_BetaVsc2));


            // The parallel block writes 14 values, and the else branch writes exactly 14 dash
            // placeholders, so every row has the same number of columns whether or not a parallel
            // proof exists.
            if (shearParallelToEdgeAnchorProof != null) {
                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.Alfa_90V));
                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.Alfa_cV));
                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.Alfa_hV));
                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.Alfa_p));
                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.Alfa_sV));

                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.Beta_V_c));

                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.C_cr_V[Linear.mm]));
                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.c1_[Linear.mm]));

                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.H_cr_V[Linear.mm]));

                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.K5));
                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.Psi_reV));

                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.S_cr_V[Linear.mm]));

                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.V0Rk_c[Pointload.kN]));
                csvReporting.Append(string.Format("{0:0.###};", shearParallelToEdgeAnchorProof.VRd_c[Pointload.kN]));

            } else {
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
                csvReporting.Append("-;");
            }
        }

        /// <summary>
        /// Raises the rail-wide maxima in the current occupancyRate record with one anchor's
        /// results; Proof must have created the record before this is called.
        /// </summary>
        private void SetOccupancyRateAnchor(IRail rail, ITensionAnchorProofETAD tensionProof, IShearAnchorProofETAD shearProof, IShearAnchorProofETAD shearParallelToEdgeAnchorProof) {
            IPosition pos = (this.applicationService.GetService<IViewController>().Model as IPosition);

            // Plain maxima with no threshold, so a zero utilization leaves the stored value
            // unchanged.
            this.occupancyRate.Beta_N_cp = Math.Max(this.occupancyRate.Beta_N_cp, tensionProof.Beta_N_cp);
            this.occupancyRate.Beta_N_sc = Math.Max(this.occupancyRate.Beta_N_sc, tensionProof.Beta_N_sc);
            this.occupancyRate.Beta_N_c = Math.Max(this.occupancyRate.Beta_N_c, tensionProof.Beta_N_c);

            this.occupancyRate.Beta_V_cp = Math.Max(this.occupancyRate.Beta_V_cp, shearProof.Beta_V_cp);
            this.occupancyRate.Beta_V_sc = Math.Max(this.occupancyRate.Beta_V_sc, shearProof.Beta_V_sc);
            this.occupancyRate.Beta_V_c = Math.Max(this.occupancyRate.Beta_V_c, shearProof.Beta_V_c);

            // All three interaction maxima are updated together, but only when both steel
            // utilizations N_sc and V_sc exceed the threshold.
            if ((tensionProof.Beta_N_sc > 0.0001) && shearProof.Beta_V_sc > 0.0001) {
                AnchorProofETADTensionShearInteraction beta1 = new AnchorProofETADTensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof);
                this.occupancyRate.Beta_Nc_Vcp_Interaction = Math.Max(this.occupancyRate.Beta_Nc_Vcp_Interaction, beta1.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2);
                this.occupancyRate.Beta_Nc_Vc_Interaction = Math.Max(this.occupancyRate.Beta_Nc_Vc_Interaction, beta1.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2);
                this.occupancyRate.Beta_Nsc_Vsc_Interaction = Math.Max(this.occupancyRate.Beta_Nsc_Vsc_Interaction, beta1.BetaNsc2_BetaVsc2);
            }

            // Parallel-to-edge utilizations enter only for anchors that received a parallel proof,
            // i.e. end anchors near an edge.
            if ((shearParallelToEdgeAnchorProof != null) && (shearParallelToEdgeAnchorProof.Beta_V_c > 0.0001)) {
                this.occupancyRate.Beta_V_c_90 = Math.Max(this.occupancyRate.Beta_V_c_90, shearParallelToEdgeAnchorProof.Beta_V_c);
            }

            if ((shearParallelToEdgeAnchorProof != null) && (tensionProof.Beta_N_c > 0.0001 && shearParallelToEdgeAnchorProof.Beta_V_c > 0.0001)) {
                AnchorProofETADTensionShearInteraction beta4 = new AnchorProofETADTensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearParallelToEdgeAnchorProof);
                this.occupancyRate.Beta_Nc_Vc90_Interaction = Math.Max(this.occupancyRate.Beta_Nc_Vc90_Interaction, beta4.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2);
            }
        }

        /// <summary>
        /// Builds the overall Beta as the largest of the record's component utilizations; it is
        /// called last in Proof, after the fire, fatigue and supplementary strategies, so whatever
        /// those fields hold at that point enters the maximum.
        /// </summary>
        private void SetOccupancyRate(IRail rail) {
            // Resetting to zero first means Beta depends only on the components, never on a value
            // left from earlier.
            this.occupancyRate.Beta = 0;

            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_N_cp);
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_N_sc);
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_N_c);

            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_V_cp);
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_V_sc);

            // Concrete edge shear and its tension interaction count only while the
            // supplementary-reinforcement utilization is below 0.001. With reinforcement at 0.8
            // and V_c at 1.1, V_c is skipped and Beta becomes at least 0.8 from the reinforcement
            // term.
            if (this.occupancyRate.Beta_SupplementaryReinforcement < 0.001) {
                this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_V_c);
                this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_Nc_Vc_Interaction);
            }

            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_Nc_Vcp_Interaction);
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_Nsc_Vsc_Interaction);
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_V_c_90);
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_Nc_Vc90_Interaction);

            // Fire, fatigue and supplementary-reinforcement utilizations are read as they stand on
            // the record and treated like the other components.
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_N_fi_a);
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_V_fi_a);
            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_N_V_fi_a_Interaction);

            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_DeltaN);

            this.occupancyRate.Beta = Math.Max(this.occupancyRate.Beta, this.occupancyRate.Beta_SupplementaryReinforcement);
        }

        /// <summary>
        /// Overload without fatigue reactions; it forwards null as the delta-N reactions to the
        /// fatigue strategy.
        /// </summary>
        public void Proof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx) {
            Proof(rail, tensionAnchorReactions, shearAnchorReactions,null, dx);
        }

        /// <summary>
        /// The reaction lists are indexed by anchor position, so each must hold at least one entry
        /// per anchor of the rail.
        /// </summary>
        public void Proof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, List<double> deltaNAnchorReaction, double dx) {
            // Returns before a record is created when cancellation is pending; a cancellation
            // inside the anchor loop leaves the already added record with partial maxima and no
            // overall Beta.
            if (CalculationService.CancellationPending) {
                return;
            }
            IPosition pos = (this.applicationService.GetService<IViewController>().Model as IPosition);
            // The concrete cube strength comes from the design code and concrete chosen on the
            // position and is passed in N/mm² to both cores.
            double fckCube = this.applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[pos.Material.Concrete].FckCube[Distributedload.N_mm2];

            List<double> anchorReactionPositions = new List<double>();

            // Anchor x positions in rail order; index i here matches index i in the reaction
            // lists.
            for (int i = 0; i < rail.Anchors.Count; i++) {
                anchorReactionPositions.Add(rail.Anchors[i].x[Linear.mm]);
            }

            // Unlike ProofParalellToEdge, an absent side edge is passed to the cores as -1 here.
            double edgeC11 = -1;
            double edgeC12 = -1;
            if (pos.Geometry.EdgeC11) {
                edgeC11 = pos.Geometry.c11[Linear.mm];
            }
            if (pos.Geometry.EdgeC12) {
                edgeC12 = pos.Geometry.c12[Linear.mm];
            }

            // The value kernel supplies the profile-dependent factors alpha_p and psi_reV used by
            // the shear checks.
            IValueKernelETA valueKernel = this.valueService.GetKernel<IValueKernelETA>();

            double hef = rail.Properties.hef[Linear.mm];

            // c_crN = max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef). For hef = 100 mm this is
            // max(207.8, 150) = 207.8 mm; for hef = 300 mm it is max(190, 450) = 450 mm.
            double c_crN = Math.Max((2.8 - 1.3 * hef / 180.0) * hef, 1.5 * hef);

            // Absent end edges keep this large distance, so the per-anchor sums below stay large
            // and the 10 * hef test for the parallel proof fails.
            double edgeE1 = 1.7976931348623156e+305;
            double edgeE2 = 1.7976931348623156e+305;
            if (pos.Geometry.EdgeE1) {
                edgeE1 = pos.Geometry.e1[Linear.mm];
            }
            if (pos.Geometry.EdgeE2) {
                edgeE2 = pos.Geometry.e2[Linear.mm];
            }

            bool isSoftRotation = pos.Loads.IsSmoothRotation;

            // Both factors depend only on profile and position settings, so they are computed once
            // per call and reused for every anchor.
            double alpha_p = valueKernel.getAlfa_p(rail.Profile.Name, isSoftRotation);
            double psi_reV = valueKernel.getPsi_reV(rail.Profile.Name, pos.Material.ConcreteEdgeFailureType, pos.Material.CrackedConcrete);

            // Each call appends a fresh record to the rail, so one rail collects one entry per dx
            // position checked.
            this.occupancyRate = new RailOccupancyRateETAD();
            rail.OccupancyRate.Add(occupancyRate);

            this.occupancyRate.dx[Linear.mm] = dx;

            // Cancellation is checked before each anchor; results already stored on earlier
            // anchors remain.
            for (int i = 0; i < rail.Anchors.Count; i++) {
                if (CalculationService.CancellationPending) {
                    return;
                }
                // Each anchor gets its own end edge distances: offset plus x toward e1, offset
                // plus length minus x toward e2, e.g. 50 + 25 = 75 mm and 50 + 1000 - 975 = 75 mm.
                ITensionAnchorProofETAD tensionProof = this.tensionLoadsConcreteProofCore.Proof(rail, this.applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[pos.Material.Concrete].GammaMc, pos.Material.CrackedConcrete,pos.Material.EdgeReinforcement, fckCube, edgeC11, edgeC12, edgeE1 + rail.Anchors[i].x[Linear.mm], edgeE2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i].x[Linear.mm], anchorReactionPositions, tensionAnchorReactions, i);
                // The dx is stamped onto each proof so the stored maxima and the CSV row show the
                // position they came from.
                tensionProof.dx[Linear.mm] = dx;

                // A second tension proof is computed with the shear reactions; only its NRk_c is
                // used, as input to the shear proof and the parallel proof.
                ITensionAnchorProofETAD vRkc_TensionLoadsConcreteProof = this.tensionLoadsConcreteProofCore.Proof(rail, this.applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[pos.Material.Concrete].GammaMc, pos.Material.CrackedConcrete, pos.Material.EdgeReinforcement, fckCube, edgeC11, edgeC12, edgeE1 + rail.Anchors[i].x[Linear.mm], edgeE2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i].x[Linear.mm], anchorReactionPositions, shearAnchorReactions, i);
                IShearAnchorProofETAD shearProof = this.shearLoadsConcreteProofCore.Proof(rail, this.applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[pos.Material.Concrete].GammaMc, vRkc_TensionLoadsConcreteProof.NRk_c[Pointload.N], fckCube, pos.Geometry.ComponentThickness[Linear.mm], hef, edgeC11, edgeE1 + rail.Anchors[i].x[Linear.mm], edgeE2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i].x[Linear.mm], alpha_p, psi_reV, anchorReactionPositions, shearAnchorReactions, i, false);
                shearProof.dx[Linear.mm] = dx;

                IShearAnchorProofETAD shearParallelToEdgeAnchorProof = null; // hier muss der shear - load bei paralleler wirkung mit berechnet werden
                // Only the first anchor with edge e1 or the last anchor with edge e2 qualifies,
                // and only when its distance to that edge is under 10 * hef, e.g. 75 mm against
                // 1000 mm for hef = 100 mm.
                if (((i == 0) && pos.Geometry.EdgeE1 && (edgeE1 + rail.Anchors[i].x[Linear.mm] < 10 * hef)) || (i == rail.Anchors.Count - 1) && pos.Geometry.EdgeE2 && (edgeE2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i].x[Linear.mm] < 10 * hef)) {
                    shearParallelToEdgeAnchorProof = ProofParalellToEdge(pos, rail, shearAnchorReactions, anchorReactionPositions, vRkc_TensionLoadsConcreteProof, fckCube, c_crN, alpha_p, psi_reV, i);
                    if (shearParallelToEdgeAnchorProof != null) {
                        shearParallelToEdgeAnchorProof.dx[Linear.mm] = dx;
                    }
                }

                // The order matters: proof values and maxima go onto the anchor first, then into
                // the rail-wide record, then into the protocol row.
                SetMaxProof(pos, rail, tensionAnchorReactions, shearAnchorReactions, dx, i, tensionProof, shearProof, shearParallelToEdgeAnchorProof);
                SetOccupancyRateAnchor(rail, tensionProof, shearProof, shearParallelToEdgeAnchorProof);
                CSVProtocol(i, tensionProof, shearProof, shearParallelToEdgeAnchorProof);
            }
            // The fire and fatigue strategies run once per rail after all anchors, with the same
            // dx; the fatigue strategy receives the delta-N reactions, which may be null.
            fireExposureAnchorProofStrategy.Proof(rail, dx);
            fatigueLoadungAnchorProofStrategy.Proof(rail, deltaNAnchorReaction, dx);
            // The calculation model must be handed over before the supplementary strategy's Proof
            // so that call sees the current model.
            supplementaryReinforcementStrategy.CalculationModel = CalculationModel;
            supplementaryReinforcementStrategy.Proof(rail, dx);

            // Must stay last so the overall Beta includes every component written during this
            // call.
            SetOccupancyRate(rail);
        }
    }
}
