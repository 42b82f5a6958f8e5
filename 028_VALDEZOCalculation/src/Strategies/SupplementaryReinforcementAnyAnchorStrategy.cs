/*
 * Sizes supplementary reinforcement for a rail's anchors against concrete edge failure, but only
 * when the current position's geometry and material ask for calculated reinforcement. Proof finds
 * the highest shear or interaction utilization over the anchors. When that value reaches the
 * program's maximum stress utilization, Proof lowers the V_cp resistance of failed anchors and
 * sizes reinforcement with ETAD, with CEN, or with ETAD falling back to CEN. For each method, the
 * anchor needing the smallest a sets a reference, and the other anchors are proofed again against
 * it. SetMaxEffectProof then folds the results into each anchor's MaxProofs and the rail's last
 * occupancy rate, and CSVProtocol appends the values to that rail's CSV lines.
 */
namespace VALDEZO.Calculation.Strategies
{
    using SellaVia.Common;
    using SellaVia.Measurement;
    using VALDEZO.Calculation.ICC;
    using VALDEZO.Contracts;
    using System;
    using System.Linq;

    /// <summary>
    /// SupplementaryReinforcementAnyAnchorStrategy class. Contains functionality to proof the <see cref="IRail"/> by any given Anchor.
    /// </summary>
    internal class SupplementaryReinforcementAnyAnchorStrategy : ISupplementaryReinforcementStrategy
    {
        /// <summary>
        /// Stores the <see cref="IApplicationService"/> used to resolve the services.
        /// </summary>
        private IApplicationService applicationService;
        /// <summary>
        /// Only the service locator is kept; the view controller, plus service and CSV reporting
        /// service are resolved from it on each call.
        /// </summary>
        public SupplementaryReinforcementAnyAnchorStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }
        /// <summary>
        /// Gets or sets the <see cref="ICalculationModel"/>.
        /// </summary>
        public ICalculationModel CalculationModel { get; set; }
        /// <summary>
        /// Proofs the <see cref="IRail"/>.
        /// </summary>
        /// <param name="rail">The rail.</param>
        /// <param name="dx">The offset from the rail origin the anchors are located at.</param>
        public void Proof(IRail rail, double dx)
        {
            // Cancellation ends the proof before anything changes, so no reinforcement is sized
            // and no CSV columns are written for this rail.
            if (CalculationService.CancellationPending == true)
            {
                return;
            }

            // The current position is the view controller's model; the geometry, material,
            // reinforcement type and loads read below all come from it.
            IPosition position = ((IController)this.applicationService.GetService<VALDEZO.Contracts.IViewController>()).Model as IPosition;
            // The plus service may be absent; it is only read, after a null check, when deciding
            // whether a user-chosen reinforcement type applies.
            IPlusService plusService = applicationService.GetService<IPlusService>() as IPlusService;
            // Reinforcement is sized only when edge C11 is set and the edge failure type is
            // CalculatedReinforcement; otherwise the method returns without CSV columns, unlike
            // the low-utilization exit below.
            if (position.Geometry.EdgeC11 == false || position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
            {
                return;
            }
            // index stays -1 unless some anchor has a positive utilization, because betaMax starts
            // at 0 and only strictly larger values replace it.
            int index = -1;
            double betaMax = 0;
            IAnchorProofETAD anchorProofETAD;

            // test for max
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                if (anchorProofETAD.ShearAnchorProof.Beta_V_c > betaMax)
                {
                    index = i;
                    betaMax = anchorProofETAD.ShearAnchorProof.Beta_V_c;
                }
                // The interaction utilization is the smaller of the two combinations; for example,
                // 0.9 and 1.1 give 0.9, which then competes with the shear values for betaMax.
                var betaInteraction = Math.Min(anchorProofETAD.BetaNc_BetaVc_Div_1dot2, anchorProofETAD.BetaNc15_BetaVc15);
                if (betaInteraction > betaMax)
                {
                    index = i;
                    betaMax = betaInteraction;
                }
            }
            // If no utilization is positive, or the maximum is below
            // ProgramProperties.MaxStressUtilization, no reinforcement is sized, but the CSV lines
            // still receive their columns.
            if (index < 0 || betaMax < ProgramProperties.MaxStressUtilization)
            {
                this.CSVProtocol(rail);
                return;
            }

            // test which ReinforcementType should be used
            EReinforcementType reinforcementType = EReinforcementType.Auto;
            // Auto means try ETAD and fall back to CEN. A fixed type is used only when the plus
            // service exists and is enabled and the position asks for a type other than Auto.
            if (plusService != null && plusService.Enabled == true && position.Reinforcement.Type != EReinforcementType.Auto)
            {
                reinforcementType = position.Reinforcement.Type;
            }

            #region Adjust CEN proof when needed

            // if a CEN ISupplementaryReinforcement have been calculated before, force the usage of CEN
            bool hasCEN = false;
            // A single anchor that already holds a CEN reinforcement is enough to force CEN for
            // the whole rail, overriding the choice above.
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                if (anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN != null)
                {
                    hasCEN = true;
                }
            }
            if (hasCEN == true)
            {
                reinforcementType = EReinforcementType.CEN;
            }

            #region Reset the proof to k5 = 1.5 for failed anchors
            // Each failed anchor is switched to k5 = 1.5, and its characteristic and design V_cp
            // resistances are scaled by 1/4*3 = 0.75. For example, VRd_cp of 20000 N becomes 15000
            // N, and with VaEd of 12000 N, Beta_V_cp becomes 0.8.
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                if (anchorProofETAD.IsSuccessful == false)
                {
                    // change the behavior of the shearAnchorProof
                    ShearAnchorProof anchorETAD = anchorProofETAD.ShearAnchorProof as ShearAnchorProof;
                    anchorETAD.K5 = 1.5;
                    anchorETAD.VRk_cp.set_Value(Pointload.N, anchorETAD.VRk_cp.Value(Pointload.N) * (1.0 / 4.0 * 3.0));
                    anchorETAD.VRd_cp.set_Value(Pointload.N, anchorETAD.VRd_cp.Value(Pointload.N) * (1.0 / 4.0 * 3.0));
                    // Beta_V_cp is recomputed from the reduced VRd_cp so the utilization matches
                    // the new resistance.
                    anchorETAD.Beta_V_cp = anchorETAD.VaEd.Value(Pointload.N) / anchorETAD.VRd_cp.Value(Pointload.N);
                }
            }
            #endregion
            #endregion
            #region ETAD proof
            // ETAD is tried for Auto and for an explicit ETA type; a forced CEN type skips this
            // block.
            if (reinforcementType == EReinforcementType.Auto || reinforcementType == EReinforcementType.ETA)
            {
                // The ETAD strategy shares this instance's application service and
                // CalculationModel, so CalculationModel must be set before Proof is called.
                SupplementaryReinforcementETADStrategy etad = new SupplementaryReinforcementETADStrategy(this.applicationService, this.CalculationModel);
                #region Select smallest a
                ISupplementaryReinforcementETAD supplementaryReinforcement;

                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                    if (anchorProofETAD.IsSuccessful == false)
                    {
                        // Each failed anchor gets its own ETAD reinforcement. An existing
                        // reinforcement is replaced only when the new one has a smaller a in mm,
                        // so the smallest a found is kept.
                        supplementaryReinforcement = etad.Proof(rail, i, dx);
                        if (anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement == null || anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) > supplementaryReinforcement.a.Value(Linear.mm))
                        {
                            anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement = supplementaryReinforcement;
                        }
                    }
                }
                #endregion
                #region Select lowest a
                // The anchor with the smallest ETAD a is chosen; on equal values the first anchor
                // wins, because the comparison is strict.
                index = -1;
                var aMax = double.MaxValue;
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                    supplementaryReinforcement = anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementETAD;
                    if (supplementaryReinforcement != null)
                    {
                        if (supplementaryReinforcement.a.Value(Linear.mm) < aMax)
                        {
                            aMax = supplementaryReinforcement.a.Value(Linear.mm);
                            index = i;
                        }
                    }
                }
                #endregion
                // recalculate every anchor
                bool isETADProofPositive = true;
                // The chosen anchor's reinforcement becomes the reference. Every anchor that has a
                // reinforcement, the chosen one included, is proofed again against it.
                anchorProofETAD = rail.Anchors[index].Proof as IAnchorProofETAD;
                ISupplementaryReinforcementETAD supplementaryReinforcementETAD = anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementETAD;
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                    if (anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement != null)
                    {
                        // The recomputed result replaces the previous one, and a single
                        // unsuccessful anchor marks the whole ETAD proof as failed.
                        supplementaryReinforcement = etad.Proof(rail, i, dx, supplementaryReinforcementETAD);
                        anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement = supplementaryReinforcement;
                        if (supplementaryReinforcement.IsSuccessful == false)
                        {
                            isETADProofPositive = false;
                        }
                    }
                }
                // Only Auto falls back to CEN on failure; with an explicit ETA type the failed
                // ETAD results stay in place.
                if (isETADProofPositive == false && reinforcementType == EReinforcementType.Auto)
                {
                    reinforcementType = EReinforcementType.CEN;
                }
            }
            #endregion
            #region CEN proof
            // This block runs for an explicit CEN type, for CEN forced by an existing CEN
            // reinforcement, or after the ETAD fallback from Auto.
            if (reinforcementType == EReinforcementType.CEN)
            {
                SupplementaryReinforcementCENStrategy cen = new SupplementaryReinforcementCENStrategy(this.applicationService, this.CalculationModel);
                #region Select smallest a
                ISupplementaryReinforcementCEN cen1;
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                    // Anchors that already hold any reinforcement are proofed here as well as
                    // failed ones, so ETAD results left by the fallback are replaced with CEN
                    // results.
                    if (anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement != null || anchorProofETAD.IsSuccessful == false)
                    {
                        cen1 = cen.Proof(rail, i, dx);
                        // A non-CEN reinforcement is always replaced; an existing CEN
                        // reinforcement is replaced only when the new a is smaller.
                        if (anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement == null || !(anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementCEN) || anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) > cen1.a.Value(Linear.mm))
                        {
                            anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement = cen1;
                        }
                    }
                }
                #endregion
                #region Select lowest a
                // This repeats the smallest-a selection above, but only among CEN reinforcements.
                index = -1;
                var aMax1 = double.MaxValue;
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                    cen1 = anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
                    if (cen1 != null)
                    {
                        if (cen1.a.Value(Linear.mm) < aMax1)
                        {
                            aMax1 = cen1.a.Value(Linear.mm);
                            index = i;
                        }
                    }
                }
                #endregion
                // recalculate every other anchor
                anchorProofETAD = rail.Anchors[index].Proof as IAnchorProofETAD;
                // Unlike the ETAD block, the reference anchor keeps its own result; only the other
                // anchors with a reinforcement are proofed again against it.
                ISupplementaryReinforcementCEN supplementaryReinforcementCEN = anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    anchorProofETAD = rail.Anchors[i].Proof as IAnchorProofETAD;
                    if (i != index && anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement != null)
                    {
                        cen1 = cen.Proof(rail, i, dx, supplementaryReinforcementCEN);
                        anchorProofETAD.ShearAnchorProof.SupplementaryReinforcement = cen1;

                    }
                }
            }
            #endregion

            // The max proofs are updated only after the reinforcement is final, and before the CSV
            // output reads it.
            this.SetMaxEffectProof(rail);
            this.CSVProtocol(rail);
        }
        /// <summary>
        /// Folds each anchor's current reinforcement and V_cp results into its MaxProofs, and
        /// raises Beta_SupplementaryReinforcement of the rail's last occupancy rate to the largest
        /// utilization seen; Math.Max means that value is never lowered here. Anchors without a
        /// reinforcement are skipped completely, including their V_cp values.
        /// </summary>
        private void SetMaxEffectProof(IRail rail)
        {
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                IAnchorProofETAD anchorProof = rail.Anchors[i].Proof as IAnchorProofETAD;
                IAnchorMaxProofsETAD maxProof = anchorProof.MaxProofs;
                if (anchorProof.ShearAnchorProof.SupplementaryReinforcement != null)
                {
                    (rail.OccupancyRate.Last() as RailOccupancyRateETAD).Beta_SupplementaryReinforcement = Math.Max((rail.OccupancyRate.Last() as RailOccupancyRateETAD).Beta_SupplementaryReinforcement, anchorProof.ShearAnchorProof.SupplementaryReinforcement.Beta);
                    // A stored reinforcement can be replaced when none exists, when a CEN result
                    // meets a stored ETAD one, or when the new a is at most 0.001 mm above the
                    // stored a. For example, stored 150.0005 and new 150.0009 give 149.9999 <=
                    // 150.0005, so the new one qualifies.
                    if (maxProof.SupplementaryReinforcement == null || (maxProof.SupplementaryReinforcement is ISupplementaryReinforcementETAD && anchorProof.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementCEN) || anchorProof.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) - 0.001 <= maxProof.SupplementaryReinforcement.a.Value(Linear.mm))
                    {
                        // When the two a values lie within 1e-4 mm, the one with the higher Beta
                        // is kept. In the example above, the difference of 0.0004 exceeds 1e-4, so
                        // the new reinforcement replaces the stored one whatever its Beta.
                        if (maxProof.SupplementaryReinforcement == null || !(Math.Abs(anchorProof.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) - maxProof.SupplementaryReinforcement.a.Value(Linear.mm)) < 1e-4 && anchorProof.ShearAnchorProof.SupplementaryReinforcement.Beta < maxProof.SupplementaryReinforcement.Beta))
                        {
                            // CEN takes precedence in the max proof: once a CEN reinforcement is
                            // stored, an ETAD one never displaces it.
                            if (maxProof.SupplementaryReinforcement is ISupplementaryReinforcementCEN && anchorProof.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementETAD)
                            {
                                // do not overwrite a CEN anchor with a ETAD anchor
                            }
                            else
                            {
                                maxProof.SupplementaryReinforcement = anchorProof.ShearAnchorProof.SupplementaryReinforcement;
                            }
                        }
                    }
                    IShearAnchorProofETAD shearAnchorProof = anchorProof.ShearAnchorProof;
                    ITensionAnchorProofETAD tensionAnchorProof = anchorProof.TensionAnchorProof;
                    // V_cp utilizations at or below 1e-4 are treated as zero and ignored.
                    if (shearAnchorProof.Beta_V_cp > 1e-4)
                    {
                        // The max proof keeps the shear proof with the highest Beta_V_cp, and that
                        // utilization also raises the rail's value.
                        if (maxProof.V_cp == null || maxProof.V_cp.Beta_V_cp < shearAnchorProof.Beta_V_cp)
                        {
                            maxProof.V_cp = shearAnchorProof;
                        }
                        (rail.OccupancyRate.Last() as RailOccupancyRateETAD).Beta_SupplementaryReinforcement = Math.Max((rail.OccupancyRate.Last() as RailOccupancyRateETAD).Beta_SupplementaryReinforcement, shearAnchorProof.Beta_V_cp);
                    }
                    // The interaction is formed only when both the tension and the V_cp
                    // utilizations are positive; smooth rotation is read from the current
                    // position's loads.
                    if (tensionAnchorProof.Beta_N_c > 1e-4 && shearAnchorProof.Beta_V_cp > 1e-4)
                    {
                        AnchorProofETADTensionShearInteraction betaShearTension = new AnchorProofETADTensionShearInteraction(((this.applicationService.GetService<VALDEZO.Contracts.IViewController>() as IController).Model as IPosition).Loads.IsSmoothRotation, tensionAnchorProof, shearAnchorProof);
                        // The minimum of the two interaction combinations is what gets compared
                        // and stored, and it also raises the rail's value.
                        if (maxProof.Nc_Vcp_Interaction == null || maxProof.Nc_Vcp_Interaction.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2 < betaShearTension.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2)
                        {
                            maxProof.Nc_Vcp_Interaction = betaShearTension;
                        }
                        (rail.OccupancyRate.Last() as RailOccupancyRateETAD).Beta_SupplementaryReinforcement = Math.Max((rail.OccupancyRate.Last() as RailOccupancyRateETAD).Beta_SupplementaryReinforcement, betaShearTension.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2);
                    }
                }
            }
        }

        /// <summary>
        /// Appends reinforcement columns to CSV lines already written for this rail's anchors;
        /// without an enabled CSV reporting service it does nothing.
        /// </summary>
        private void CSVProtocol(IRail rail)
        {
            ICSVReportingService csvReportingService = applicationService.GetService<ICSVReportingService>();
            if (csvReportingService == null || csvReportingService.Enabled == false)
            {
                return;
            }
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                IAnchorProofETAD anchorProof = rail.Anchors[i].Proof as IAnchorProofETAD;
                IAnchorMaxProofsETAD maxProof = anchorProof.MaxProofs;
                int index = csvReportingService.LineCount - rail.Anchors.Count + i;
                if (anchorProof.ShearAnchorProof.SupplementaryReinforcement != null)
                {
                    // ETAD results fill the first block of columns. Lengths are in mm, fyk in
                    // MN/m2 and forces in kN, each to three decimals, while n and neff are written
                    // without formatting.
                    if (anchorProof.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementETAD)
                    {
                        ISupplementaryReinforcementETAD supplementaryReinforcement = anchorProof.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementETAD;
                        csvReportingService.Append(index, $"{supplementaryReinforcement.a.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.aMax.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.BetaN_BetaV:0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.BetaN_BetaV_re:0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.BetaV:0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.BetaV_re:0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.cc.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.d.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.ds.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.dsL.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.eMax.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.es.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.fyk.Value(Distributedload.MN_m2):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.n};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.neff};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.VRd_re.Value(Pointload.kN):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.VRk_c_bond.Value(Pointload.kN):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.VRk_c_hook.Value(Pointload.kN):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.VRk_c_re.Value(Pointload.kN):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.VRk_c_re_max.Value(Pointload.kN):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.VRk_re.Value(Pointload.kN):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.z.Value(Linear.mm):0.###};");
                    }
                    else
                    {
                        ISupplementaryReinforcementCEN supplementaryReinforcement = anchorProof.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN;

                        // CEN results leave the ETAD block as dashes, so their own values land in
                        // the columns that follow it.
                        csvReportingService.Append(index, "-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;");

                        csvReportingService.Append(index, $"{supplementaryReinforcement.a.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.aMax.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.BetaA:0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.BetaN_BetaA:0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.cc.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.d.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.ds.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.dsL.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.eMax.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.es.Value(Linear.mm):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.fyk.Value(Distributedload.MN_m2):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.neff};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.NhEd_re.Value(Pointload.kN):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.NRd_a.Value(Pointload.kN):0.###};");
                        csvReportingService.Append(index, $"{supplementaryReinforcement.z.Value(Linear.mm):0.###};");
                    }
                }
                else
                {
                    // An anchor without a reinforcement gets only dashes, which keeps later
                    // columns aligned across the lines.
                    csvReportingService.Append(index, "-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;-;");
                }
            }
        }
    }
}
