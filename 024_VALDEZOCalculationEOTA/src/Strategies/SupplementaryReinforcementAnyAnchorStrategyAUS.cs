/*
 * Runs the base class's whole any-anchor reinforcement search with
 * SupplementaryReinforcementStrategyEOTAAUS, using ISupplementaryReinforcementEOTAAUS wherever the
 * base uses the CEN interfaces. Both public Proof overloads are overridden because the base's
 * ProofCEN and SetMaxEffectProof are private and bound to the CEN types, so this class carries its
 * own private copies. Data flows as in the base: per-anchor TempProofs are filled, the anchor with
 * the smallest a becomes the reference for the rest, and SetMaxEffectProof folds the results into
 * MaxProofs and the last rail occupancy-rate entry.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.EOTA.Strategies
{
    class SupplementaryReinforcementAnyAnchorStrategyAUS : SupplementaryReinforcementAnyAnchorStrategy
    {
        /// <summary>
        /// The base constructor resolves the services; CalculationModel must still be set before
        /// Proof runs.
        /// </summary>
        public SupplementaryReinforcementAnyAnchorStrategyAUS(IApplicationService applicationService) : base(applicationService)
        {
        }

        #region Base Class Overwrite

        /// <summary>
        /// Same gates as the base: cancellation, EdgeC11 together with calculated reinforcement,
        /// and a peak utilization at or above ProgramProperties.MaxStressUtilization.
        /// </summary>
        public override void Proof(IRail rail, double dx)
        {
            if (CalculationService.CancellationPending) return;

            IPosition position = (applicationService.GetService<VALDEZO.Contracts.IViewController>() as IController).Model as IPosition;
            //Only required for 3-sided edges and edge failure type in steel.
            if (!position.Geometry.EdgeC11 || position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
                return;

            #region Find max stress utilization according to anchor proof

            int anchorIndex = -1;
            double maxBetaMax = 0.0;
            // Strict greater-than keeps the first anchor on ties; e.g. betaMax values 0.8, 1.2,
            // 1.2 select index 1.
            rail.Anchors.ToList().ForEach(n =>
            {
                var anchorProof = n.Proof as IAnchorProofEOTA;
                double betaMax = Math.Max(anchorProof.TempProofs.ShearAnchorProof.Beta_V_c, anchorProof.TempProofs.Interaction.Concrete.Beta);
                if (betaMax > maxBetaMax)
                {
                    anchorIndex = rail.Anchors.IndexOf(n);
                    maxBetaMax = betaMax;
                }
            });
            if (anchorIndex < 0 || maxBetaMax < ProgramProperties.MaxStressUtilization) return;

            #endregion

            // One strategy instance serves both computing passes of this call.
            SupplementaryReinforcementStrategyEOTAAUS supplementaryReinforcementStrategy = new SupplementaryReinforcementStrategyEOTAAUS(applicationService, CalculationModel);

            //First Determine Reinforcement in anchors anyway according to CEN TR and get minimum reinforcement which can be applied to all anchors
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var anchor = rail.Anchors[i];
                var anchorProof = anchor.Proof as IAnchorProofEOTA;

                // Only anchors already carrying a reinforcement or with a failed temporary proof
                // are computed; the others stay null and are skipped later.
                if (anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement != null || !anchorProof.TempProofs.IsSuccessful)
                {

                    ISupplementaryReinforcementEOTAAUS reinforcement = supplementaryReinforcementStrategy.Proof(rail, i, dx);

                    // A stored reinforcement that is not EOTAAUS, such as a CEN one, is always
                    // replaced; otherwise the smaller a wins, e.g. stored 80 mm against new 110 mm
                    // keeps 80 mm.
                    if (anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement == null || !(anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementEOTAAUS)
                        || anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) > reinforcement.a.Value(Linear.mm))
                        anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement = reinforcement;
                }
            }

            //Determine anchor with max. depth
            anchorIndex = -1;
            // Keeps the anchor whose EOTAAUS reinforcement has the smallest a; other reinforcement
            // types are passed over, and ties keep the first index.
            double maxSupplementaryReinforcement = double.MaxValue;
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var anchor = rail.Anchors[i];
                var anchorProof = anchor.Proof as IAnchorProofEOTA;
                var reinforcement = anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;
                if (reinforcement != null && reinforcement.a.Value(Linear.mm) < maxSupplementaryReinforcement)
                {
                    maxSupplementaryReinforcement = reinforcement.a.Value(Linear.mm);
                    anchorIndex = i;
                }
            }

            var proof = rail.Anchors[anchorIndex].Proof as IAnchorProofEOTA;

            // The variable named supplementaryReinforcementCEN holds the EOTAAUS reference; any
            // other type becomes null through the as-cast.
            var supplementaryReinforcementCEN = proof.TempProofs.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var anchorProof = rail.Anchors[i].Proof as IAnchorProofEOTA;

                // Every anchor except the reference that has a reinforcement gets it overwritten
                // by the result computed against the reference.
                if (i != anchorIndex && anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement != null)
                {
                    ISupplementaryReinforcementEOTAAUS reinforcementCEN = supplementaryReinforcementStrategy.Proof(rail, i, dx, supplementaryReinforcementCEN);
                    anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement = reinforcementCEN;
                }
            }

            SetMaxEffectProof(rail);
        }

        /// <summary>
        /// Overridden so a non-empty list reaches this class's ProofCEN instead of the base's
        /// private one.
        /// </summary>
        public override void Proof(IRail rail, double dx, List<ISupplementaryReinforcement> existingReinforcement)
        {
            if (existingReinforcement == null || existingReinforcement.Count == 0)
            {
                Proof(rail, dx);
            }
            else
            {
                ProofCEN(rail, dx, existingReinforcement);
            }
        }

        #endregion

        private void ProofCEN(IRail rail, double dx, List<ISupplementaryReinforcement> existingReinforcement)
        {
            // An all-null list returns without touching MaxProofs or the occupancy rate; the list
            // must have an entry for each anchor index.
            if (existingReinforcement.All(n => n == null)) return;

            SupplementaryReinforcementStrategyEOTAAUS ssupplementaryReinforcementStrategy = new SupplementaryReinforcementStrategyEOTAAUS(applicationService, CalculationModel);

            //Determine Reinforcement in anchors according to CEN TR or take from existing parameter
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var anchor = rail.Anchors[i];
                var anchorProof = anchor.Proof as IAnchorProofEOTA;

                // Non-null entries must be ISupplementaryReinforcementEOTAAUS, or the explicit
                // cast throws; null entries leave the stored reinforcement as it was.
                if (existingReinforcement[i] != null)
                    anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement = ssupplementaryReinforcementStrategy.Proof(rail, i, dx, (ISupplementaryReinforcementEOTAAUS)existingReinforcement[i]);
            }

            SetMaxEffectProof(rail);
        }

        #region Helpers

        /// <summary>
        /// Same bookkeeping as the base helper, with EOTAAUS taking the place of CEN in the type
        /// checks.
        /// </summary>
        private void SetMaxEffectProof(IRail rail)
        {
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var anchorProof = rail.Anchors[i].Proof as IAnchorProofEOTA;
                var maxProofs = anchorProof.MaxProofs;

                if (anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement != null)
                {
                    (rail.OccupancyRate[rail.OccupancyRate.Count - 1] as RailOccupancyRateEOTA).Beta_SupplementaryReinforcement =
                        Math.Max((rail.OccupancyRate.Last() as RailOccupancyRateEOTA).Beta_SupplementaryReinforcement, anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.Beta);
                    // Replace when none is stored, or when (stored is EOTA and new is EOTAAUS, or
                    // new a is at most 0.001 mm above stored a) and not (a differs by under 0.0001
                    // mm with a lower new Beta). Example: stored 90 mm Beta 0.7, new 90.00002 mm
                    // Beta 0.4 is rejected.
                    if (maxProofs.SupplementaryReinforcement == null || ((maxProofs.SupplementaryReinforcement is ISupplementaryReinforcementEOTA &&
                        anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementEOTAAUS) ||
                        anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) - 0.001 <= maxProofs.SupplementaryReinforcement.a.Value(Linear.mm)) &&
                        !(maxProofs.SupplementaryReinforcement != null && Math.Abs(anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) - maxProofs.SupplementaryReinforcement.a.Value(Linear.mm)) < 0.0001
                        && anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.Beta < maxProofs.SupplementaryReinforcement.Beta))
                    {
                        // A stored CEN reinforcement is not replaced by an EOTAAUS one, even when
                        // the test above passes.
                        if (!(maxProofs.SupplementaryReinforcement is ISupplementaryReinforcementCEN &&
                            ((anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementEOTAAUS))))
                            maxProofs.SupplementaryReinforcement = anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement;
                    }

                    var shearAnchorProof = anchorProof.TempProofs.ShearAnchorProof;

                    // Beta_V_cp values up to 0.0001 are skipped; otherwise MaxProofs.V_cp keeps
                    // the highest one and the occupancy rate is raised to it.
                    if (shearAnchorProof.Beta_V_cp > 0.0001)
                    {
                        if (maxProofs.V_cp == null || maxProofs.V_cp.Beta_V_cp < shearAnchorProof.Beta_V_cp)
                            maxProofs.V_cp = shearAnchorProof;
                        (rail.OccupancyRate[rail.OccupancyRate.Count - 1] as RailOccupancyRateEOTA).Beta_SupplementaryReinforcement =
                            Math.Max((rail.OccupancyRate.Last() as RailOccupancyRateEOTA).Beta_SupplementaryReinforcement, shearAnchorProof.Beta_V_cp);
                    }
                }
            }
        }

        #endregion
    }
}
