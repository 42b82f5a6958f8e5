/*
 * Runs the EOTA anchor proofs for one rail at a single load shift dx. It records each anchor's
 * worst results and adds one occupancy-rate entry per call. Proof reads the current position
 * model, works out concrete strengths, edge distances and safety factors, then checks each anchor
 * in turn. It runs two tension proofs, a shear proof and, for an end anchor close to an end edge,
 * a shear-parallel-to-edge proof. Each anchor's results go into its TempProofs, are compared into
 * its MaxProofs and are folded into the shared occupancyRate. The fire, fatigue and
 * supplementary-reinforcement strategies then run, a second pass reads TempProofs back for the
 * concrete interaction maxima, the overall rate is combined, and TempProofs is cleared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation.EOTA.Strategies
{
    /// <summary>
    /// Kept as a field between calls, so each Proof call updates the anchors' MaxProofs and appends
    /// to the rail's occupancy list; neither is reset here.
    /// </summary>
    internal class AnchorProofStrategy : VALDEZO.Calculation.Common.IAnchorProofStrategy
    {
        #region Properties
        /// <summary>
        /// Handed to the supplementary reinforcement strategy just before that strategy's Proof
        /// runs.
        /// </summary>
        public ICalculationModel CalculationModel { get; set; }
        /// <summary>
        /// Indexed by anchor index in Proof, so when it is not null it needs an entry for each
        /// anchor; single entries may be null. It is also passed on to the supplementary
        /// reinforcement strategy.
        /// </summary>
        public List<ISupplementaryReinforcement> ExistingReinforcement { get; set; }
        #endregion
        #region privateMembers
        private IFactoryService factoryService;
        /// <summary>
        /// Called twice per anchor: once with the tension reactions and once with the shear
        /// reactions.
        /// </summary>
        private TensionAnchorProofCore tensionLoadsConcreteProofCore;
        /// <summary>
        /// Carries a ParallelToEdge flag, which ProofParalellToEdge switches on only for its own
        /// call and then back off.
        /// </summary>
        private ShearAnchorProofCore shearLoadsConcreteProofCore;
        private IValueService valueService;
        private IApplicationService applicationService;
        private ISupplementaryReinforcementStrategy supplementaryReinforcementStrategy;
        IFireExposureAnchorProofStrategy fireExposureAnchorProofStrategy;
        IFatigueLoadungAnchorProofStrategy fatigueLoadungAnchorProofStrategy;
        /// <summary>
        /// Created anew by each Proof call and added to rail.OccupancyRate, so every call appends
        /// one entry. SetOccupancyRateAnchor and SetOccupancyRate write into it and must only run
        /// after Proof has created it.
        /// </summary>
        private RailOccupancyRateEOTA occupancyRate;
        private ICalculationService CalculationService;
        #endregion
        /// <summary>
        /// Passes null in place of the fatigue reactions, which reach only the fatigue strategy.
        /// </summary>
        public void Proof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx)
        {
            Proof(rail, tensionAnchorReactions, shearAnchorReactions, null, dx);
        }
        /// <summary>
        /// The reaction lists are read by anchor index, so each needs at least rail.Anchors.Count
        /// entries. SetMaxProof stores their values in newtons. A pending cancel returns before any
        /// work is done, and is checked again before each anchor.
        /// </summary>
        public void Proof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, List<double> deltaNAnchorReaction, double dx)
        {
            if (CalculationService.CancellationPending)
                return;
            // The position model comes from the view controller's Model, not from a parameter; the
            // helper methods below fetch it the same way.
            IPosition pos = (applicationService.GetService<IViewController>() as SellaVia.Common.IController).Model as IPosition;
            // For ETACN the cube strength is 0 and the cylinder strength is the concrete setting
            // converted to a number. For every other code both strengths are read from that code's
            // concrete table in N/mm².
            var fck_cube = pos.Common.DesignCode == EDesignCode.ETACN ? 0 : applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[pos.Material.Concrete].FckCube.Value(Distributedload.N_mm2);
            var fck_cyl = pos.Common.DesignCode == EDesignCode.ETACN ? Convert.ToDouble(pos.Material.Concrete) : applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[pos.Material.Concrete].FckCyl.Value(Distributedload.N_mm2);
            // Positions along the rail in mm, in anchor order, handed to the proof cores for every
            // anchor.
            var anchorPositions = new List<double>();
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                anchorPositions.Add(rail.Anchors[i].x.Value(Linear.mm));
            }
            // A missing side edge is passed as -1 here, while ProofParalellToEdge uses
            // double.MaxValue for the same case.
            double c11=-1;
            double c12 = -1;
            if (pos.Geometry.EdgeC11)
                c11 = pos.Geometry.c11[Linear.mm];
            if (pos.Geometry.EdgeC12)
                c12 = pos.Geometry.c12[Linear.mm];
            var EOTAKernel = valueService.GetKernel<IValueKernelEOTA>();
            var hef = rail.Properties.hef.Value(Linear.mm);
            // Takes the larger of (2.8 − 1.3·hef/180)·hef and 1.5·hef. For hef = 100 this gives
            // max(207.8, 150) = 207.8 mm; for hef = 300 it gives max(190, 450) = 450 mm. The two
            // terms are equal at hef = 180. The value is used only by the parallel-to-edge proof.
            var c_crN = Math.Max((2.8 - 1.3 * hef / 180.0) * hef, 1.5 * hef);
            // With no end edge these stay at double.MaxValue; adding offsets of normal size to
            // them leaves them at double.MaxValue, so the end distance counts as unlimited.
            var e1 = double.MaxValue;
            var e2 = double.MaxValue;
            if (pos.Geometry.EdgeE1)
                e1 = pos.Geometry.e1[Linear.mm];
            if (pos.Geometry.EdgeE2)
                e2 = pos.Geometry.e2[Linear.mm];
            var SmoothRotation = pos.Loads.IsSmoothRotation;
            // Taken from the EOTA kernel using the profile name, the cracked state and the rail
            // material, and shared by both shear proofs.
            var k12 = EOTAKernel.getK12((rail.Profile).Name, pos.Material.CrackedConcrete, pos.Rail.Material);

            // Must exist before the loop because SetOccupancyRateAnchor keeps running maxima in
            // it.
            occupancyRate = new RailOccupancyRateEOTA();
            rail.OccupancyRate.Add(occupancyRate);
            occupancyRate.dx.Value(Linear.mm, dx);

            // Accidental loading uses a fixed factor of 1.2. Every other case uses GammaMc of the
            // first concrete entry of the current design code.
            var concreteSafetyFactorAnchor = pos.Common.Loading.Loading == ELoading.Accidential ? 1.2 : applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[0].GammaMc;

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                if (CalculationService.CancellationPending)
                    return;
                // A fresh TempProofs is built from the anchor's MaxProofs for this dx. The steps
                // below fill it, and it lives until the final loop of this method.
                rail.Anchors[i].Proof.getAs<IAnchorProofEOTA>().TempProofs = new AnchorTempProofsEOTA(rail.Anchors[i].Proof.getAs<IAnchorProofEOTA>().MaxProofs);
                // The end-edge distances depend on the anchor: e1 + x toward end 1 and e2 + L − x
                // toward end 2. For example, with L = 1000, x = 900 and e2 = 50, the distance to
                // end 2 is 150 mm.
                var tensionProof = tensionLoadsConcreteProofCore.Proof(rail, concreteSafetyFactorAnchor, pos.Material.CrackedConcrete, pos.Material.EdgeReinforcement, fck_cube, c11, c12, e1 + rail.Anchors[i].x.Value(Linear.mm), e2 + rail.Properties.Length.Value(Linear.mm) - rail.Anchors[i].x.Value(Linear.mm), anchorPositions, tensionAnchorReactions, i, pos.Geometry.ComponentThickness[Linear.mm], fck_cyl, pos.Common.Loading.Loading, pos.Common.Loading.PerformanceCategory, pos.Common.Loading.IntendedUse);
                tensionProof.dx.Value(Linear.mm, dx);
                // The same proof run with the shear reactions in place of the tension reactions.
                // Its result is not stored; it is only handed to both shear proofs as their
                // tension-side input.
                var tensionMaxProof = tensionLoadsConcreteProofCore.Proof(rail, concreteSafetyFactorAnchor, pos.Material.CrackedConcrete, pos.Material.EdgeReinforcement, fck_cube, c11, c12, e1 + rail.Anchors[i].x.Value(Linear.mm), e2 + rail.Properties.Length.Value(Linear.mm) - rail.Anchors[i].x.Value(Linear.mm), anchorPositions, shearAnchorReactions, i, pos.Geometry.ComponentThickness[Linear.mm], fck_cyl, pos.Common.Loading.Loading, pos.Common.Loading.PerformanceCategory, pos.Common.Loading.IntendedUse);                
                var psi_reV = EOTAKernel.getPsi_reV(rail, pos.Material.ConcreteAllEdgeFailureType, pos.Material.CrackedConcrete);          
                // The last argument is false: the normal shear proof. The parallel-to-edge variant
                // passes true and orders the edge distances differently.
                var shearProof = shearLoadsConcreteProofCore.Proof(rail, concreteSafetyFactorAnchor, tensionMaxProof, fck_cube, pos.Geometry.ComponentThickness[Linear.mm], hef, c11, e1 + rail.Anchors[i].x.Value(Linear.mm), e2 + rail.Properties.Length.Value(Linear.mm) - rail.Anchors[i].x.Value(Linear.mm), k12,psi_reV, anchorPositions, shearAnchorReactions, i, tensionProof, fck_cyl, pos.Common.Loading.Loading, pos.Common.Loading.PerformanceCategory, pos.Common.Loading.IntendedUse, pos.Common.Loading.ImpactOfAnnularGap, false);
                shearProof.dx.Value(Linear.mm, dx);
                IShearAnchorProofEOTA shearParallelToEdgeAnchorProof = null;
                // Applies only to the first anchor when end edge 1 exists, or the last anchor when
                // end edge 2 exists, and only if that end distance is below 10·hef (1000 mm for
                // hef = 100). On a one-anchor rail both tests apply.
                if ((i == 0 && pos.Geometry.EdgeE1 && e1 + rail.Anchors[i].x.Value(Linear.mm) < 10 * hef) || (i == rail.Anchors.Count - 1 && pos.Geometry.EdgeE2 && e2 + rail.Properties.Length.Value(Linear.mm) - rail.Anchors[i].x.Value(Linear.mm) < 10 * hef))
                {
                    var psi_reV_pe =psi_reV;
                    // The reduction factor is raised to 1.2 only when the concrete is cracked,
                    // both edge-failure types are the unreinforced cracked case, and existing
                    // reinforcement is given for this anchor.
                    if (pos.Material.CrackedConcrete== ECrackedConcreteType.Cracked && pos.Material.ConcreteAllEdgeFailureType == EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement && pos.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement&&ExistingReinforcement!=null&& ExistingReinforcement[i]!=null)
                    {
                        psi_reV_pe = 1.2;
                    }
                    shearParallelToEdgeAnchorProof = ProofParalellToEdge(pos, rail, shearAnchorReactions, anchorPositions, tensionMaxProof, fck_cube, c_crN, k12, psi_reV_pe, i, tensionProof, fck_cyl);
                    if (shearParallelToEdgeAnchorProof != null)
                        shearParallelToEdgeAnchorProof.dx.Value(Linear.mm, dx);
                }
                ((IAnchorProofEOTA)rail.Anchors[i].Proof).TempProofs.Interaction = new AnchorProofEOTATensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof, shearParallelToEdgeAnchorProof, ((IAnchorProofEOTA)rail.Anchors[i].Proof).MaxProofs, pos.Common.DesignCode, pos.Common.Loading.Loading == ELoading.Static);
                // Must follow the proofs above: it stores them in TempProofs and updates
                // MaxProofs.
                SetMaxProof(pos, rail, tensionAnchorReactions, shearAnchorReactions, dx, i, tensionProof, shearProof, shearParallelToEdgeAnchorProof);
                SetOccupancyRateAnchor(rail, tensionProof, shearProof, shearParallelToEdgeAnchorProof, ((IAnchorProofEOTA)rail.Anchors[i].Proof).MaxProofs);
            }
            // These run only after every anchor has its TempProofs filled, and before TempProofs
            // is cleared.
            fireExposureAnchorProofStrategy.Proof(rail, dx);
            fatigueLoadungAnchorProofStrategy.Proof(rail, deltaNAnchorReaction, dx);
            // The model is set before Proof so the reinforcement strategy works on the current
            // calculation.
            supplementaryReinforcementStrategy.CalculationModel = CalculationModel;
            supplementaryReinforcementStrategy.Proof(rail,dx, ExistingReinforcement);
            // Second pass: it reads back the proofs stored in TempProofs during the first loop and
            // updates the concrete interaction maximum, which runs after the three strategies
            // above.
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var proof = rail.Anchors[i].Proof as IAnchorProofEOTA;
                var tensionProof = proof.TempProofs.TensionAnchorProof;
                var shearProof = proof.TempProofs.ShearAnchorProof;
                var shearParallelToEdgeAnchorProof = proof.TempProofs.ShearParallelToEdgeAnchorProof;
                SetMaxEffectProof_Nc_p_sp_Vc_cp_Interaction(rail, tensionAnchorReactions, shearAnchorReactions, dx, i, tensionProof, shearProof, shearParallelToEdgeAnchorProof);
            }
            // Combines the per-mode running maxima gathered during the anchor loop into the
            // overall Beta.
            SetOccupancyRate(rail);
            // Clearing here means TempProofs only exists while one Proof call is running.
            for (int i = 0; i < rail.Anchors.Count; i++)
                rail.Anchors[i].Proof.getAs<IAnchorProofEOTA>().TempProofs = null;
        }
        /// <summary>
        /// Builds a German text report of one anchor's tension–shear interaction from a newly built
        /// interaction object. The check for whether interaction is needed is a non-public method
        /// called through reflection; if GetMethod finds no such method it returns null and the
        /// Invoke call throws.
        /// </summary>
        private void DebugWriteLine(IPosition pos, IRail rail, int i, double dx, ITensionAnchorProofEOTA tensionProof, IShearAnchorProofEOTA shearProof, IShearAnchorProofEOTA shearParallelToEdgeAnchorProof)
        {
            var MaxProofs = ((IAnchorProofEOTA)rail.Anchors[i].Proof).MaxProofs;                       
            var AnchorRail_Concrete_Interaktion = new AnchorProofEOTATensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof, shearParallelToEdgeAnchorProof, MaxProofs, pos.Common.DesignCode, pos.Common.Loading.Loading == ELoading.Static);
            StringBuilder builder = new StringBuilder();
            bool interactionNecessary = (bool)AnchorRail_Concrete_Interaktion.GetType().GetMethod("IsInteractionNecessary", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AnchorRail_Concrete_Interaktion, new object[] { });
            builder.AppendLine();
            builder.AppendLine($"{rail.Name} am Anker {i + 1} mit einer Lastverschiebung dx = {dx} mm");
            builder.AppendLine();
            builder.AppendLine("Interaktion " + (interactionNecessary ? "erforderlich" : "nicht erforderlich"));
            // The load and resistance figures are written only when the interaction is needed.
            if (interactionNecessary)
            {
                builder.AppendLine();
                builder.AppendLine("Na,Ed = " + AnchorRail_Concrete_Interaktion.Concrete.TensionAnchorProof.NaEd.ToString(Pointload.kN));
                builder.AppendLine("NRd,c = " + AnchorRail_Concrete_Interaktion.Concrete.TensionAnchorProof.NRd_c.ToString(Pointload.kN));
                builder.AppendLine("NRd,p = " + AnchorRail_Concrete_Interaktion.Concrete.TensionAnchorProof.NRd_p.ToString(Pointload.kN));
                if (AnchorRail_Concrete_Interaktion.Concrete.TensionAnchorProof.Nsp != null)
                    builder.AppendLine("NRd,p = " + AnchorRail_Concrete_Interaktion.Concrete.TensionAnchorProof.Nsp.NRd_sp.ToString(Pointload.kN));
                builder.AppendLine();
                builder.AppendLine("Va,Ed,y = " + AnchorRail_Concrete_Interaktion.Concrete.ShearAnchorProof.VaEd.ToString(Pointload.kN));
                builder.AppendLine("VRd,c = " + AnchorRail_Concrete_Interaktion.Concrete.ShearAnchorProof.VRd_c.ToString(Pointload.kN));
                builder.AppendLine("VRd,cp = " + AnchorRail_Concrete_Interaktion.Concrete.ShearAnchorProof.VRd_cp.ToString(Pointload.kN));
                builder.AppendLine();
                // Beta of the supplementary reinforcement is shown when the shear proof carries
                // one; otherwise the report says there is no reinforcement.
                if (AnchorRail_Concrete_Interaktion.Concrete.ShearAnchorProof.SupplementaryReinforcement != null)
                    builder.AppendLine($"mit Bewehrung: Beta = {AnchorRail_Concrete_Interaktion.Concrete.ShearAnchorProof.SupplementaryReinforcement.Beta}");
                else
                    builder.AppendLine($"ohne Bewehrung");
                if (AnchorRail_Concrete_Interaktion.Concrete.ShearParallelToEdgeAnchorProof != null)
                {
                    builder.AppendLine();
                    builder.AppendLine("Belastung || zum Rand");
                    builder.AppendLine("VRd,c,90 = " + AnchorRail_Concrete_Interaktion.Concrete.ShearParallelToEdgeAnchorProof.VRd_c.ToString(Pointload.kN));
                }
                // The X-direction block appears only when the rail-side interaction has a Vsa_x
                // value. Each concrete line inside is written only when its own proof is present.
                if (AnchorRail_Concrete_Interaktion.AnchorRail.Vsa_x != null)
                {
                    builder.AppendLine();
                    builder.AppendLine("Benspruchung in X-Richtung");
                    if (AnchorRail_Concrete_Interaktion.Concrete.Vcp_x != null)
                    {
                        builder.AppendLine("Va,Ed,x = " + AnchorRail_Concrete_Interaktion.Concrete.Vcp_x.VaEd_x.ToString(Pointload.kN));
                        builder.AppendLine("VRd,cp,x = " + AnchorRail_Concrete_Interaktion.Concrete.Vcp_x.VRd_cp_x.ToString(Pointload.kN));
                    }
                    if (AnchorRail_Concrete_Interaktion.Concrete.Vc_x != null)
                        builder.AppendLine("VRd,c,x = " + AnchorRail_Concrete_Interaktion.Concrete.Vc_x.VRd_c_xx.ToString(Pointload.kN));
                    if (AnchorRail_Concrete_Interaktion.Concrete.Vc90_x != null)
                        builder.AppendLine("VRd,c,x,90 = " + AnchorRail_Concrete_Interaktion.Concrete.Vc90_x.VRdc_x90.ToString(Pointload.kN));
                }
                builder.AppendLine();
                builder.AppendLine($"Auslastung Beta_comp_c11_HAL_Exp_15 = {AnchorRail_Concrete_Interaktion.Concrete.Beta_comp_c11_HAL_Exp_15}");
                builder.AppendLine($"Auslastung Beta_comp_c11_HAL_Exp_1 = {AnchorRail_Concrete_Interaktion.Concrete.Beta_comp_c11_HAL_Exp_1}");
                builder.AppendLine($"Auslastung Beta_comp_c21_HAL_Exp_15 = {AnchorRail_Concrete_Interaktion.Concrete.Beta_comp_c21_HAL_Exp_15}");
                builder.AppendLine($"Auslastung Beta_comp_c21_HAL_Exp_1 = {AnchorRail_Concrete_Interaktion.Concrete.Beta_comp_c21_HAL_Exp_1}");
                builder.AppendLine($"Auslastung Beta_comp_c22_HAL_Exp_15 = {AnchorRail_Concrete_Interaktion.Concrete.Beta_comp_c21_HAL_Exp_15}");
                builder.AppendLine($"Auslastung Beta_comp_c22_HAL_Exp_1 = {AnchorRail_Concrete_Interaktion.Concrete.Beta_comp_c21_HAL_Exp_1}");
                builder.AppendLine($"min Auslastung = {AnchorRail_Concrete_Interaktion.Concrete.Beta}");
            }
        }
        #region ctor
        /// <summary>
        /// Caches the factory, value and calculation services. It builds its own tension and shear
        /// cores and its own fire and fatigue strategies; only the supplementary reinforcement
        /// strategy is passed in.
        /// </summary>
        public AnchorProofStrategy(IApplicationService applicationService, ISupplementaryReinforcementStrategy supplementaryReinforcementStrategy)
        {
            factoryService = applicationService.GetService<IFactoryService>();
            valueService = applicationService.GetService<IValueService>();
            CalculationService = applicationService.GetService<ICalculationService>();
            tensionLoadsConcreteProofCore = new TensionAnchorProofCore(applicationService);
            shearLoadsConcreteProofCore = new ShearAnchorProofCore(applicationService);
            this.supplementaryReinforcementStrategy = supplementaryReinforcementStrategy;
            fireExposureAnchorProofStrategy = new FireExposureAnchorProofStrategy(applicationService);
            fatigueLoadungAnchorProofStrategy = new FatigueLoadungAnchorProofStrategy(applicationService);
            this.applicationService = applicationService;
        }
        #endregion
        /// <summary>
        /// Gives a parallel-to-edge shear proof only for the first or last anchor, and null for
        /// every other anchor. The end distance is e1 + x for the first anchor and e2 + L − x for
        /// the last, or −1 if that edge is off.
        /// </summary>
        private IShearAnchorProofEOTA ProofParalellToEdge(IPosition pos, IRail rail, List<double> shearAnchorReactions, List<double> anchorPositions,ITensionAnchorProofEOTA nRkc_ShearAnchorProof, double fckCube, double c_crN, double k12, double psi_reV,int anchorNumber, ITensionAnchorProofEOTA tensionProof, double fck_cyl)
        {
            int i = anchorNumber;
            if (i == 0 || i == rail.Anchors.Count - 1)
            {
                shearLoadsConcreteProofCore.ParallelToEdge = true;
                double e1 = -1;
                // The first-anchor test comes first, so a one-anchor rail uses end edge 1.
                if (i == 0)
                {
                    if (pos.Geometry.EdgeE1)
                        e1 = pos.Geometry.e1[Linear.mm] + rail.Anchors[i].x.Value(Linear.mm);

                }
                else
                {
                    if (pos.Geometry.EdgeE2)
                        e1 = pos.Geometry.e2[Linear.mm] + rail.Properties.Length.Value(Linear.mm) - rail.Anchors[i].x.Value(Linear.mm);
                }
                var hef = rail.Properties.hef.Value(Linear.mm);
                // Side edges that are off count as unlimited here (double.MaxValue), unlike the −1
                // used in Proof.
                double c11 = double.MaxValue;
                double c12 = double.MaxValue;
                if (pos.Geometry.EdgeC11)
                    c11 = pos.Geometry.c11[Linear.mm];
                if (pos.Geometry.EdgeC12)
                    c12 = pos.Geometry.c12[Linear.mm];

                // Worked out the same way as in Proof: 1.2 for accidental loading, otherwise
                // GammaMc of the first concrete entry.
                var concreteSafetyFactorAnchor = pos.Common.Loading.Loading == ELoading.Accidential ? 1.2 : applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[0].GammaMc;

                // The argument order here is end distance, c11, c12, which differs from the normal
                // call in Proof. The final true selects the parallel-to-edge case.
                var result = shearLoadsConcreteProofCore.Proof(rail,concreteSafetyFactorAnchor, nRkc_ShearAnchorProof, fckCube, pos.Geometry.ComponentThickness[Linear.mm], hef, e1,  c11, c12, k12, psi_reV, anchorPositions, shearAnchorReactions,i, tensionProof, fck_cyl, pos.Common.Loading.Loading, pos.Common.Loading.PerformanceCategory, pos.Common.Loading.IntendedUse, pos.Common.Loading.ImpactOfAnnularGap, true);
                // Turned back off so the next anchor's normal shear proof runs in its default
                // mode; if the call above throws, the flag stays set.
                shearLoadsConcreteProofCore.ParallelToEdge = false;
                return result;
            }
            else
                return null;
        }
        /// <summary>
        /// Records this dx, the anchor's design loads in newtons and the three proofs in
        /// TempProofs, then updates the worst-case entries in MaxProofs.
        /// </summary>
        private void SetMaxProof(IPosition pos, IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx, int anchorIndex, ITensionAnchorProofEOTA tensionProof, IShearAnchorProofEOTA shearProof, IShearAnchorProofEOTA shearParallelToEdgeAnchorProof)
        {
            IAnchorProofEOTA anchorProof = rail.Anchors[anchorIndex].Proof as IAnchorProofEOTA;
            anchorProof.TempProofs.dx.Value(Linear.mm, dx);
            anchorProof.TempProofs.NaEd.Value(Pointload.N, tensionAnchorReactions[anchorIndex]);
            anchorProof.TempProofs.VaEd.Value(Pointload.N, shearAnchorReactions[anchorIndex]);
            anchorProof.TempProofs.ShearAnchorProof = shearProof;
            anchorProof.TempProofs.TensionAnchorProof = tensionProof;
            anchorProof.TempProofs.ShearParallelToEdgeAnchorProof = shearParallelToEdgeAnchorProof;
            SetMaxEffectProof(rail, tensionAnchorReactions, shearAnchorReactions, dx, anchorIndex, tensionProof, shearProof, shearParallelToEdgeAnchorProof);
        }

        /// <summary>
        /// For each failure mode, keeps the proof with the highest utilisation across all dx calls.
        /// An entry is replaced when it is empty or strictly smaller, so on a tie the earlier one
        /// stays. Utilisations of 0.0001 or below are ignored, so a mode with no load never fills
        /// an entry.
        /// </summary>
        private void SetMaxEffectProof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx, int anchorIndex, ITensionAnchorProofEOTA tensionProof, IShearAnchorProofEOTA shearProof, IShearAnchorProofEOTA shearParallelToEdgeAnchorProof)
        {
            var MaxProofs = ((IAnchorProofEOTA)rail.Anchors[anchorIndex].Proof).MaxProofs;   
            IPosition pos = (applicationService.GetService<IViewController>() as SellaVia.Common.IController).Model as IPosition;
            var AnchorRail_Concrete_Interaktion = new AnchorProofEOTATensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof, shearParallelToEdgeAnchorProof, MaxProofs, pos.Common.DesignCode, pos.Common.Loading.Loading == ELoading.Static);

            // The overall interaction maximum is compared on its combined Beta.
            if (MaxProofs.Beta == null || MaxProofs.Beta.Beta < AnchorRail_Concrete_Interaktion.Beta)
                MaxProofs.Beta = AnchorRail_Concrete_Interaktion;
            if (tensionProof.Beta_N_p > 0.0001)
            {
                if (MaxProofs.N_p == null || MaxProofs.N_p.Beta_N_p < tensionProof.Beta_N_p)
                    MaxProofs.N_p = tensionProof;
            }
            if (tensionProof.Beta_N_sa > 0.0001)
            {
                if (MaxProofs.N_sa == null || MaxProofs.N_sa.Beta_N_sa < tensionProof.Beta_N_sa)
                    MaxProofs.N_sa = tensionProof;
            }
            if (tensionProof.Beta_N_sc > 0.0001)
            {
                if (MaxProofs.N_sc == null || MaxProofs.N_sc.Beta_N_sc < tensionProof.Beta_N_sc)
                    MaxProofs.N_sc = tensionProof;
            }
            if (tensionProof.Beta_N_c > 0.0001)
            {
                if (MaxProofs.N_c == null || MaxProofs.N_c.Beta_N_c < tensionProof.Beta_N_c)
                    MaxProofs.N_c = tensionProof;
            }
            // Splitting and blow-out results exist only when their sub-proofs are present, so null
            // is checked before their Beta is read.
            if (tensionProof.Nsp != null && tensionProof.Nsp.Beta > 0.0001)
            {
                if (MaxProofs.N_sp == null || MaxProofs.N_sp.Nsp.Beta < tensionProof.Nsp.Beta)
                    MaxProofs.N_sp = tensionProof;
            }
            if (tensionProof.Ncb != null && tensionProof.Ncb.Beta > 0.0001)
            {
                if (MaxProofs.N_cb == null || MaxProofs.N_cb.Ncb.Beta < tensionProof.Ncb.Beta)
                    MaxProofs.N_cb = tensionProof;
            }
            if (shearProof.Beta_V_cp > 0.0001)
            {
                if (MaxProofs.V_cp == null || MaxProofs.V_cp.Beta_V_cp < shearProof.Beta_V_cp)
                {
                    MaxProofs.V_cp = shearProof;
                }
            }
            if (shearProof.Beta_V_sa > 0.0001)
            {
                // The stored V_sa entry is read through the EOTA shear interface, while the new
                // one is stored through the Vsa-specific interface.
                if (MaxProofs.V_sa == null || ((IShearAnchorProofEOTA)MaxProofs.V_sa).Beta_V_sa < shearProof.Beta_V_sa)
                {
                    MaxProofs.V_sa = shearProof as IShearAnchorProofEOTA_Vsa;
                }
            }
            if (shearProof.Beta_V_sc > 0.0001)
            {
                if (MaxProofs.V_sc == null || MaxProofs.V_sc.Beta_V_sc < shearProof.Beta_V_sc)
                {
                    MaxProofs.V_sc = shearProof;
                }
            }
            if (shearProof.Beta_V_c > 0.0001)
            {
                if (MaxProofs.V_c == null || MaxProofs.V_c.Beta_V_c < shearProof.Beta_V_c)
                {
                    MaxProofs.V_c = shearProof;
                }
            }
            // True when both steel tension and steel shear are loaded, or when either one is
            // loaded and MaxProofs already holds a Vsa_x. For example, Beta_N_sc = 0.3 with
            // Beta_V_sc = 0 and no Vsa_x gives false.
            bool bothWithStee = (tensionProof.Beta_N_sc > 0.0001 && shearProof.Beta_V_sc > 0.0001) || ((tensionProof.Beta_N_sc > 0.0001 && MaxProofs.Vsa_x != null) || (shearProof.Beta_V_sc > 0.0001 && MaxProofs.Vsa_x != null));
            if (bothWithStee)
            {
                var Nsac_Vsac_Interaktion = new AnchorProofEOTATensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof, shearParallelToEdgeAnchorProof, MaxProofs, pos.Common.DesignCode, pos.Common.Loading.Loading == ELoading.Static);
                // The steel-side interaction is ranked on AnchorRail.Beta; the concrete side is
                // ranked later, in the second pass.
                if (MaxProofs.Nsac_Vsac_Interaction == null || MaxProofs.Nsac_Vsac_Interaction.AnchorRail.Beta < Nsac_Vsac_Interaktion.AnchorRail.Beta)
                    MaxProofs.Nsac_Vsac_Interaction = Nsac_Vsac_Interaktion;
            }
            // Only anchors that received a parallel-to-edge proof take part, with the same 0.0001
            // threshold.
            if (shearParallelToEdgeAnchorProof != null && shearParallelToEdgeAnchorProof.Beta_V_c > 0.0001)
            {
                if (MaxProofs.V_c_90 == null || MaxProofs.V_c_90.Beta_V_c < shearParallelToEdgeAnchorProof.Beta_V_c)
                {
                    MaxProofs.V_c_90 = shearParallelToEdgeAnchorProof;
                }
            }
        }
        /// <summary>
        /// Runs after the fire, fatigue and supplementary-reinforcement strategies. Under the same
        /// steel-load condition as above, it keeps the interaction with the largest Concrete.Beta
        /// in Nc_p_sp_Vc_cp_Interaction.
        /// </summary>
        private void SetMaxEffectProof_Nc_p_sp_Vc_cp_Interaction(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx, int anchorIndex, ITensionAnchorProofEOTA tensionProof, IShearAnchorProofEOTA shearProof, IShearAnchorProofEOTA shearParallelToEdgeAnchorProof)
        {
            var MaxProofs = ((IAnchorProofEOTA)rail.Anchors[anchorIndex].Proof).MaxProofs;
            IPosition pos = (applicationService.GetService<IViewController>() as SellaVia.Common.IController).Model as IPosition;
            bool bothWithStee = (tensionProof.Beta_N_sc > 0.0001 && shearProof.Beta_V_sc > 0.0001) || ((tensionProof.Beta_N_sc > 0.0001 && MaxProofs.Vsa_x != null) || (shearProof.Beta_V_sc > 0.0001 && MaxProofs.Vsa_x != null));
            if (bothWithStee)
            {
                var Nsac_Vsac_Interaktion = new AnchorProofEOTATensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof, shearParallelToEdgeAnchorProof, MaxProofs, pos.Common.DesignCode, pos.Common.Loading.Loading == ELoading.Static);
                if (MaxProofs.Nc_p_sp_Vc_cp_Interaction == null || MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete.Beta < Nsac_Vsac_Interaktion.Concrete.Beta)
                    MaxProofs.Nc_p_sp_Vc_cp_Interaction = Nsac_Vsac_Interaktion;
            }
        }

        /// <summary>
        /// Raises each field of this dx's occupancy rate to the anchor's value, so after the loop
        /// every field holds the maximum over all anchors. Missing splitting or blow-out proofs
        /// count as 0.
        /// </summary>
        private void SetOccupancyRateAnchor(IRail rail, ITensionAnchorProofEOTA tensionProof, IShearAnchorProofEOTA shearProof, IShearAnchorProofEOTA shearParallelToEdgeAnchorProof, IAnchorMaxProofsEOTA maxProofs)
        {
            IPosition pos = (applicationService.GetService<IViewController>() as SellaVia.Common.IController).Model as IPosition;
            occupancyRate.Beta_N_p = Math.Max(occupancyRate.Beta_N_p, tensionProof.Beta_N_p);
            occupancyRate.Beta_N_sa = Math.Max(occupancyRate.Beta_N_sa, tensionProof.Beta_N_sa);
            occupancyRate.Beta_N_sc = Math.Max(occupancyRate.Beta_N_sc, tensionProof.Beta_N_sc);
            occupancyRate.Beta_N_c = Math.Max(occupancyRate.Beta_N_c, tensionProof.Beta_N_c);
            occupancyRate.Beta_N_sp = Math.Max(occupancyRate.Beta_N_sp, tensionProof.Nsp != null ? tensionProof.Nsp.Beta : 0);
            occupancyRate.Beta_N_cb = Math.Max(occupancyRate.Beta_N_cb, tensionProof.Ncb != null ? tensionProof.Ncb.Beta : 0);
            occupancyRate.Beta_V_cp = Math.Max(occupancyRate.Beta_V_cp, shearProof.Beta_V_cp);
            occupancyRate.Beta_V_sa = Math.Max(occupancyRate.Beta_V_sa, shearProof.Beta_V_sa);
            occupancyRate.Beta_V_sc = Math.Max(occupancyRate.Beta_V_sc, shearProof.Beta_V_sc);
            occupancyRate.Beta_V_c = Math.Max(occupancyRate.Beta_V_c, shearProof.Beta_V_c);
            // Same steel-load condition as in SetMaxEffectProof. When it holds, both the rail-side
            // and concrete-side interaction betas are folded into their running maxima.
            bool bothWithStee = (tensionProof.Beta_N_sc > 0.0001 && shearProof.Beta_V_sc > 0.0001) || ((tensionProof.Beta_N_sc > 0.0001 && maxProofs.Vsa_x != null) || (shearProof.Beta_V_sc > 0.0001 && maxProofs.Vsa_x != null));
            if (bothWithStee)
            {
                var Nsac_Vsac_Interaktion = new AnchorProofEOTATensionShearInteraction(pos.Loads.IsSmoothRotation, tensionProof, shearProof, shearParallelToEdgeAnchorProof, maxProofs, pos.Common.DesignCode, pos.Common.Loading.Loading == ELoading.Static);
                occupancyRate.Beta_Nsac_Vsac_Interaction = Math.Max(occupancyRate.Beta_Nsac_Vsac_Interaction, Nsac_Vsac_Interaktion.AnchorRail.Beta);
                occupancyRate.Beta_Nc_p_sp_Vc_cp_Interaction = Math.Max(occupancyRate.Beta_Nc_p_sp_Vc_cp_Interaction, Nsac_Vsac_Interaktion.Concrete.Beta);
            }
            if (shearParallelToEdgeAnchorProof != null && shearParallelToEdgeAnchorProof.Beta_V_c > 0.0001)
            {
                occupancyRate.Beta_V_c_90 = Math.Max(occupancyRate.Beta_V_c_90, shearParallelToEdgeAnchorProof.Beta_V_c);
            }
        }
        /// <summary>
        /// The overall Beta is the largest of the per-mode rates listed below. Beta_N_sa and
        /// Beta_V_sa are kept per field but do not enter Beta.
        /// </summary>
        private void SetOccupancyRate(IRail rail)
        {
            // Reset first so a repeated call doesn't keep an earlier total.
            occupancyRate.Beta = 0;
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_p);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_sc);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_c);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_sp);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_cb);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_cp);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_sc);
            // Concrete edge shear and the concrete interaction count only when the reinforcement
            // rate is below 0.001; otherwise the reinforcement rate is used instead. For example,
            // with Beta_V_c = 0.9 and a reinforcement rate of 0.6, the 0.9 is skipped and 0.6
            // enters the maximum.
            if (occupancyRate.Beta_SupplementaryReinforcement < 0.001)
            {
                occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_c);
                occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_Nc_p_sp_Vc_cp_Interaction);
            }
            // The steel interaction, the parallel-to-edge rate and the reinforcement rate enter in
            // every case.
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_Nsac_Vsac_Interaction);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_c_90);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_SupplementaryReinforcement);
        }
    }
}
