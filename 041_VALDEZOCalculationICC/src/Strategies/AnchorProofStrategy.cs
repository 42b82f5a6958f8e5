/*
 * Runs the per-anchor concrete and steel checks for one rail at one load offset dx and merges the
 * results into each anchor's running maxima. All public Proof overloads lead to the seven-argument
 * Proof. It reads concrete strength, edge distances and anchor positions from the current position
 * model. For each anchor it then calls the tension core twice and the shear core once, updates one
 * occupancy-rate entry, and passes the results to SetMaxProof and SetMaxEffectProof. State kept
 * across calls lives on the rail: OccupancyRate gains one entry per call, and each anchor's
 * MaxProofs keeps the highest-Beta result seen so far.
 */
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;

namespace VALDEZO.Calculation.ICC.Strategies
{
    internal class AnchorProofStrategy : VALDEZO.Calculation.Common.IAnchorProofStrategy
    {
        private IApplicationService applicationService;
        private ICalculationService calculationService;
        private IValueKernelICC valueKernel;
        private TensionAnchorProofCore tensionLoadsConcreteProofCore;
        private ShearAnchorProofCore shearLoadsConcreteProofCore;
        public AnchorProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.calculationService = this.applicationService.GetService<ICalculationService>();
            this.valueKernel = this.applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
            // Both cores are created once here and reused for every anchor and every call to
            // Proof.
            this.tensionLoadsConcreteProofCore = new TensionAnchorProofCore(this.applicationService);
            this.shearLoadsConcreteProofCore = new ShearAnchorProofCore(this.applicationService);
        }

        public ICalculationModel CalculationModel { get; set; }
        public System.Collections.Generic.List<ISupplementaryReinforcement> ExistingReinforcement { get; set; }

        /// <summary>
        /// With only plain lists, the same shear list is passed as the signed, absolute and gTnull
        /// shear reactions, and no deltaN list is given.
        /// </summary>
        public void Proof(IRail rail, System.Collections.Generic.List<double> tensionAnchorReactions, System.Collections.Generic.List<double> shearAnchorReactions, double dx)
        {
            this.Proof(rail, tensionAnchorReactions, shearAnchorReactions, shearAnchorReactions, shearAnchorReactions, null, dx);
        }

        public void Proof(IRail rail, System.Collections.Generic.List<double> tensionAnchorReactions, List<double> shearAnchorReactions, System.Collections.Generic.List<double> deltaNAnchorReaction, double dx)
        {
            this.Proof(rail, tensionAnchorReactions, shearAnchorReactions, shearAnchorReactions, shearAnchorReactions, deltaNAnchorReaction, dx);
        }

        /// <summary>
        /// Takes the signed, absolute and gTnull shear lists from the additional-reactions object,
        /// so each core can get its own list.
        /// </summary>
        public void Proof(IRail rail, List<double> tensionAnchorReactions, VALDEZO.Calculation.Common.IShearAnchorReactionsAdditional shearAnchorReactions, double dx)
        {
            this.Proof(rail, tensionAnchorReactions, shearAnchorReactions.ShearAnchorReactions, shearAnchorReactions.AbsShearAnchorReactions, shearAnchorReactions.GTnullShearAnchorReactions, null, dx);
        }
        public void Proof(IRail rail, List<double> tensionAnchorReactions, VALDEZO.Calculation.Common.IShearAnchorReactionsAdditional shearAnchorReactions, List<double> deltaNAnchorReactions, double dx)
        {
            this.Proof(rail, tensionAnchorReactions, shearAnchorReactions.ShearAnchorReactions, shearAnchorReactions.AbsShearAnchorReactions, shearAnchorReactions.GTnullShearAnchorReactions, deltaNAnchorReactions, dx);
        }

            /// <summary>
            /// Each list of reactions is indexed by anchor index, so it needs at least one entry
            /// per anchor on the rail.
            /// </summary>
            public void Proof(IRail rail, System.Collections.Generic.List<double> tensionAnchorReactions, List<double> shearAnchorReactions, List<double> absShearAnchorReactions, List<double> gTnullShearAnchorReactions, System.Collections.Generic.List<double> deltaNAnchorReaction, double dx)
        {
            // A cancelled calculation leaves the rail untouched: no occupancy entry and no proofs
            // are added.
            if (this.calculationService.IsCancelled == true)
            {
                return;
            }

            // The view model is used as an IPosition without a null check, so it must be one
            // whenever this runs.
            var position = this.applicationService.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition;
            // Concrete strength is scaled by 0.006895 once here and passed as fc to both the
            // tension and the shear cores.
            var fc = Convert.ToDouble(position.Material.Concrete) * 0.006895;
            // Anchor x positions in mm, in anchor order; the cores receive this list plus the
            // current index i to place the anchor among its neighbours.
            var positions = new System.Collections.Generic.List<double>();
            for (var i = 0; i < rail.Anchors.Count; i++)
            {
                positions.Add(rail.Anchors[i].x.Value_mm);
            }

            // -1 stands for an absent c11 or c12 edge and is passed to the cores as it is.
            var c1 = -1d;
            var c2 = -1d;
            if (position.Geometry.EdgeC11)
            {
                c1 = position.Geometry.c11[SellaVia.Measurement.Linear.mm];
            }

            if (position.Geometry.EdgeC12)
            {
                c2 = position.Geometry.c12[SellaVia.Measurement.Linear.mm];
            }

            var hef = valueKernel.getHef(rail, rail.Properties.Material).Value_mm;
            // e1 and e2 keep this large value when their edge flag is off. In the loop each
            // anchor's x is added to e1, and the rest of the rail length to e2. For example, e2 =
            // 100, length 1000 and x = 300 give 100 + 1000 − 300 = 800 mm.
            var e1 = 1.7976931348623156E+305;
            var e2 = 1.7976931348623156E+305;
            if (position.Geometry.EdgeE1)
            {
                e1 = position.Geometry.e1[SellaVia.Measurement.Linear.mm];
            }
            if (position.Geometry.EdgeE2)
            {
                e2 = position.Geometry.e2[SellaVia.Measurement.Linear.mm];
            }

            // One occupancy-rate entry per call, tagged with this dx and added to the rail before
            // the anchors are checked, so it collects every anchor's result.
            var railOccupancyRate = new VALDEZO.Calculation.ICC.RailOccupancyRateICC(position.DesignCodeOptions.Icc.IsSeismicDesign);
            railOccupancyRate.dx.Value_mm = dx;
            rail.OccupancyRate.Add(railOccupancyRate);
            // Normal-weight concrete uses a factor of 1; any other weight uses the position's
            // lambda.
            double lambdaValue = position.Material.ConcreteWeight == EConcreteWeight.Normal ? 1 : position.Material.ModificationFactorLambda;
            for (var i = 0; i < rail.Anchors.Count; i++)
            {
                // A cancel inside the loop returns before the clearing loop below, so anchors
                // already processed keep their TempProofs.
                if (this.calculationService.IsCancelled == true)
                {
                    return;
                }
                var additional = rail.Anchors[i].Proof.getAs<IAnchorProofICC>();
                // A fresh temporary record for this anchor; SetMaxProof fills it from the
                // reactions and proofs found below.
                additional.TempProofs = new AnchorTempProofsICC();
                // Tension check for anchor i driven by the tension reactions; the edge arguments
                // are this anchor's distances to the e1 and e2 ends.
                var tensionProof = tensionLoadsConcreteProofCore.Proof(rail, position.Material.CrackedConcrete,
                                                                 position.Material.EdgeReinforcement, fc, c1, c2,
                                                                 e1 + rail.Anchors[i].x.Value_mm, e2 + rail.Properties.Length.Value_mm - rail.Anchors[i].x.Value_mm,
                                                                 position.Geometry.ComponentThickness.Value_mm, positions, tensionAnchorReactions,
                                                                 i,
                                                                 position.DesignCodeOptions.Icc.IsSeismicDesign, lambdaValue);

                tensionProof.dx.Value_mm = dx;
                // Second tension run with the gTnull shear list as its reaction list; only its Ncb
                // is used, as the breakout input to the shear core.
                var tensionProofMaxEffect = tensionLoadsConcreteProofCore.Proof(rail, position.Material.CrackedConcrete,
                                                position.Material.EdgeReinforcement, fc, c1, c2,
                                                e1 + rail.Anchors[i].x.Value_mm, e2 + rail.Properties.Length.Value_mm - rail.Anchors[i].x.Value_mm,
                                                position.Geometry.ComponentThickness.Value_mm, positions, gTnullShearAnchorReactions,
                                                i,
                                                position.DesignCodeOptions.Icc.IsSeismicDesign, lambdaValue);
                // Shear check driven by the absolute shear reactions, taking the Ncb from the
                // gTnull run above.
                var shearProof = shearLoadsConcreteProofCore.Proof(position, rail, position.Material.CrackedConcrete, tensionProofMaxEffect.Ncb,
                                                fc, position.Geometry.ComponentThickness.Value_mm,
                                                 hef, c1, e1 + rail.Anchors[i].x.Value_mm, e2 + rail.Properties.Length.Value_mm - rail.Anchors[i].x.Value_mm,
                                                 0, 0, positions, absShearAnchorReactions, i,
                                                 position.Material.ConcreteEdgeFailureType, lambdaValue);
                shearProof.dx.Value_mm = dx;
                // The occupancy rate gets MaxProofs as it stands before SetMaxProof folds in this
                // anchor's current results.
                railOccupancyRate.SetOccupancyRateAnchor(rail, tensionProof, shearProof, ((IAnchorProofICC)rail.Anchors[i].Proof).MaxProofs);
                this.SetMaxProof(position, rail, tensionAnchorReactions, shearAnchorReactions, dx,
                                 i, tensionProof, shearProof, null);
                // Beta is recomputed after every anchor, so the entry is current even if a cancel
                // cuts the loop short.
                railOccupancyRate.SetBeta();
            }
            // TempProofs is only needed while the loop runs, so it is removed from every anchor
            // once all are done.
            for (var i = 0; i < rail.Anchors.Count; i++)
            {
                rail.Anchors[i].Proof.getAs<IAnchorProofICC>().TempProofs = null;
            }
        }

        /// <summary>
        /// Copies dx, this anchor's tension and shear reaction and both proofs into TempProofs,
        /// then updates the running maxima.
        /// </summary>
        private void SetMaxProof(IPosition pos, IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx, int anchorIndex, ITensionAnchorProofICC tensionProof, IShearAnchorProofICC shearProof, IShearAnchorProofICC shearParallelToEdgeAnchorProof)
        {
            var proof = rail.Anchors[anchorIndex].Proof as IAnchorProofICC;
            proof.TempProofs.dx.Value_mm = dx;
            proof.TempProofs.Nua.Value_N = tensionAnchorReactions[anchorIndex];
            proof.TempProofs.Vua.Value_N = shearAnchorReactions[anchorIndex];
            proof.TempProofs.ShearAnchorProof = shearProof;
            proof.TempProofs.TensionAnchorProof = tensionProof;
            this.SetMaxEffectProof(rail, tensionAnchorReactions, shearAnchorReactions, dx, anchorIndex, tensionProof, shearProof);
        }

        /// <summary>
        /// Updates each check slot in MaxProofs with the proof whose Beta is highest so far. A new
        /// proof counts only if its Beta exceeds 0.0001; it then replaces an empty slot or one with
        /// lower Beta. For example, stored 0.6 and new 0.8 replaces it, while new 0.00005 is
        /// ignored even when the slot is empty.
        /// </summary>
        private void SetMaxEffectProof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx, int anchorIndex, ITensionAnchorProofICC tensionProof, IShearAnchorProofICC shearProof)
        {
            var proof = ((IAnchorProofICC)rail.Anchors[anchorIndex].Proof).MaxProofs;
            var position = this.applicationService.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition;
            if (tensionProof.Npn != null && tensionProof.Npn.Beta > 0.0001)
            {
                if (proof.N_p == null || proof.N_p.Npn.Beta < tensionProof.Npn.Beta)
                {
                    proof.N_p = tensionProof;
                }
            }
            // Nsc, Nsa, Vsc and Vsa are read without null checks, unlike the other results, so the
            // cores must always set them.
            if (tensionProof.Nsc.Beta > 0.0001)
            {
                if (proof.N_sc == null || proof.N_sc.Nsc.Beta < tensionProof.Nsc.Beta)
                {
                    proof.N_sc = tensionProof;
                }
            }
            if (tensionProof.Nsa.Beta > 0.0001)
            {
                if (proof.N_sa == null || proof.N_sa.Nsa.Beta < tensionProof.Nsa.Beta)
                {
                    proof.N_sa = tensionProof;
                }
            }
            if (tensionProof.Ncb != null && tensionProof.Ncb.Beta > 0.0001)
            {
                if (proof.N_cb == null || proof.N_cb.Ncb.Beta < tensionProof.Ncb.Beta)
                {
                    proof.N_cb = tensionProof;
                }
            }
            if (tensionProof.Nsb != null && tensionProof.Nsb.Beta > 0.0001)
            {
                if (proof.N_sb == null || proof.N_sb.Nsb.Beta < tensionProof.Nsb.Beta)
                {
                    proof.N_sb = tensionProof;
                }
            }
            if (tensionProof.Nsb90 != null && tensionProof.Nsb90.Beta > 0.0001)
            {
                if (proof.N_sb90 == null || proof.N_sb90.Nsb90.Beta < tensionProof.Nsb90.Beta)
                {
                    proof.N_sb90 = tensionProof;
                }
            }

            if (shearProof.Vcp != null && shearProof.Vcp.Beta > 0.0001)
            {
                if (proof.V_cp == null || proof.V_cp.Vcp.Beta < shearProof.Vcp.Beta)
                {
                    proof.V_cp = shearProof;
                }
            }

            if (shearProof.Vsc.Beta > 0.0001)
            {
                if (proof.V_sc == null || proof.V_sc.Vsc.Beta < shearProof.Vsc.Beta)
                {
                    proof.V_sc = shearProof;
                }
            }
            if (shearProof.Vsa.Beta > 0.0001)
            {
                if (proof.V_sa == null || proof.V_sa.Vsa.Beta < shearProof.Vsa.Beta)
                {
                    proof.V_sa = shearProof;
                }
            }

            if (shearProof.Vcb != null && shearProof.Vcb.Beta > 0.0001)
            {
                if (proof.V_cb == null || proof.V_cb.Vcb.Beta < shearProof.Vcb.Beta)
                {
                    proof.V_cb = shearProof;
                }
            }

            // A steel interaction is built whenever two of the three steel values are above the
            // cutoff: tension, current shear, or the stored Vsa_x or Vsc_x. The highest-Beta one
            // is kept.
            if ((tensionProof.Nsa.Beta > 0.0001 && shearProof.Vsa.Beta > 0.0001) ||
               (tensionProof.Nsa.Beta > 0.0001 && proof.Vsa_x != null && proof.Vsa_x.Beta > 0.0001) ||
               (shearProof.Vsa.Beta > 0.0001 && proof.Vsa_x != null && proof.Vsa_x.Beta > 0.0001) ||
               (tensionProof.Nsc.Beta > 0.0001 && shearProof.Vsc.Beta > 0.0001) ||
               (tensionProof.Nsc.Beta > 0.0001 && proof.Vsc_x != null && proof.Vsc_x.Beta > 0.0001) ||
               (shearProof.Vsc.Beta > 0.0001 && proof.Vsc_x != null && proof.Vsc_x.Beta > 0.0001))
            {
                var interaction = new AnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction(tensionProof, shearProof, proof.Vsa_x, proof.Vsc_x, position.DesignCodeOptions.Icc.IsSeismicDesign);
                if (proof.NsaNsc_VsaVsc_VsaxVscxInteraction == null || proof.NsaNsc_VsaVsc_VsaxVscxInteraction.Beta < interaction.Beta)
                {
                    proof.NsaNsc_VsaVsc_VsaxVscxInteraction = interaction;
                }
            }

            // The concrete interaction is always built, but it is kept only when at least two of
            // its tension, Y-shear and X-shear demands are nonzero. That is, it is kept only when
            // it really combines loads.
            var concreteInteraction = new AnchorProofICCNnc_Vncy_VncxInteraction(tensionProof, shearProof, proof.Vcb_x, proof.Vcb_x1, proof.Vcp_x, position.DesignCodeOptions.Icc.IsSeismicDesign);
            if ((concreteInteraction.Na_ua.ValueSI != 0 && concreteInteraction.Va_uaY.ValueSI != 0) ||
                (concreteInteraction.Na_ua.ValueSI != 0 && concreteInteraction.Va_uaX.ValueSI != 0) ||
                (concreteInteraction.Va_uaY.ValueSI != 0 && concreteInteraction.Va_uaX.ValueSI != 0))
            {
                if (proof.Nnc_Vncy_VncxInteraction == null || proof.Nnc_Vncy_VncxInteraction.Beta < concreteInteraction.Beta)
                {
                    proof.Nnc_Vncy_VncxInteraction = concreteInteraction;
                }
            }

            // The Vcb90 result is tracked like the other optional shear checks, but only after
            // both interactions have been updated.
            if (shearProof.Vcb90 != null && shearProof.Vcb90.Beta > 0.0001)
            {
                if (proof.V_cb90 == null || proof.V_cb90.Vcb90.Beta < shearProof.Vcb90.Beta)
                {
                    proof.V_cb90 = shearProof;
                }
            }


        }
    }
}
