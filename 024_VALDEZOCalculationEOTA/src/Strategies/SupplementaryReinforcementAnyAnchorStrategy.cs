/*
 * Sizes supplementary edge reinforcement across all anchors of a rail and records the governing
 * results. Proof first checks for cancellation, then the position's edge and failure-type
 * settings, then whether any anchor's utilization reaches the program limit. It then has a
 * SupplementaryReinforcementCENStrategy compute a reinforcement per anchor, picks the anchor with
 * the smallest a as reference, and recomputes the other anchors against it. The three-argument
 * Proof can instead reuse reinforcements given per anchor index. Both paths end in
 * SetMaxEffectProof, which reads the anchors' TempProofs and writes into their MaxProofs and the
 * last rail occupancy-rate entry.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.EOTA.Strategies
{
    class SupplementaryReinforcementAnyAnchorStrategy : ISupplementaryReinforcementStrategy
    {
        /// <summary>
        /// Kept to look up the view controller's model and to build the per-anchor strategy in each
        /// run.
        /// </summary>
        protected IApplicationService applicationService;
        /// <summary>
        /// Resolved once in the constructor; CancellationPending is checked only on entry to Proof,
        /// not inside the anchor loops.
        /// </summary>
        protected ICalculationService CalculationService;

        public SupplementaryReinforcementAnyAnchorStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            CalculationService = applicationService.GetService<ICalculationService>();
        }

        /// <summary>
        /// Handed to every SupplementaryReinforcementCENStrategy that Proof and ProofCEN create, so
        /// it has to be assigned before either runs.
        /// </summary>
        public ICalculationModel CalculationModel { get; set; }

        /// <summary>
        /// Works on the anchors' TempProofs in three passes: compute, choose a reference, recompute
        /// against it. Each pass walks rail.Anchors by index, and that index is what the CEN
        /// strategy receives.
        /// </summary>
        public virtual void Proof(IRail rail, double dx)
        {
            if (CalculationService.CancellationPending) return;

            IPosition position = (applicationService.GetService<VALDEZO.Contracts.IViewController>() as IController).Model as IPosition;
            //Only required for 3-sided edges and edge failure type in steel.
            if (!position.Geometry.EdgeC11 || position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
                return;

            #region Find max stress utilization according to anchor proof

            // Finds the largest of Beta_V_c and the concrete interaction Beta over all anchors;
            // the strict greater-than keeps the first anchor on ties. Example: anchors at 0.7/0.9
            // and 1.1/0.4 give maxBetaMax 1.1 at index 1.
            int anchorIndex = -1;
            double maxBetaMax = 0.0;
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
            // anchorIndex stays -1 only when every betaMax is 0 or less; beyond that, a peak below
            // ProgramProperties.MaxStressUtilization also ends the method with nothing computed.
            if (anchorIndex < 0 || maxBetaMax < ProgramProperties.MaxStressUtilization) return;

            #endregion

            SupplementaryReinforcementCENStrategy supplementaryReinforcementCENStrategy = new SupplementaryReinforcementCENStrategy(applicationService, CalculationModel);

            //First Determine Reinforcement in anchors anyway according to CEN TR and get minimum reinforcement which can be applied to all anchors
            for (int i = 0; i < rail.Anchors.Count; i ++)
            {
                var anchor = rail.Anchors[i];
                var anchorProof = anchor.Proof as IAnchorProofEOTA;

                // Only anchors that already carry a reinforcement or whose temporary proof failed
                // get one computed; all others keep a null reinforcement and are skipped by the
                // later passes.
                if (anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement != null || !anchorProof.TempProofs.IsSuccessful)
                {
                    ISupplementaryReinforcementCEN reinforcement = supplementaryReinforcementCENStrategy.Proof(rail, i, dx);

                    // The new result replaces the stored one when none is stored, when the stored
                    // one is not a CEN type, or when the new a is smaller; e.g. stored 120 mm and
                    // new 95 mm leaves 95 mm.
                    if (anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement == null || !(anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementCEN)
                        || anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) > reinforcement.a.Value(Linear.mm))
                        anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement = reinforcement;
                }
            }

            //Determine anchor with max. depth
            anchorIndex = -1;
            // This pass keeps the anchor whose CEN reinforcement has the smallest a; starting at
            // double.MaxValue lets any CEN value qualify, and ties keep the first index.
            double maxSupplementaryReinforcement = double.MaxValue;
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var anchor = rail.Anchors[i];
                var anchorProof = anchor.Proof as IAnchorProofEOTA;
                var reinforcement = anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
                if (reinforcement != null && reinforcement.a.Value(Linear.mm) < maxSupplementaryReinforcement)
                {
                    maxSupplementaryReinforcement = reinforcement.a.Value(Linear.mm);
                    anchorIndex = i;
                }
            }

            var proof = rail.Anchors[anchorIndex].Proof as IAnchorProofEOTA;

            // The chosen reinforcement becomes the reference handed to the CEN strategy for every
            // other anchor; the as-cast gives null if it is not an
            // ISupplementaryReinforcementCENEOTA.
            var supplementaryReinforcementCEN = proof.TempProofs.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCENEOTA;

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var anchorProof = rail.Anchors[i].Proof as IAnchorProofEOTA;

                // The reference anchor keeps its own result and anchors without reinforcement stay
                // without; every other result is overwritten outright, with no smaller-a
                // comparison.
                if (i != anchorIndex && anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement != null)
                {
                    ISupplementaryReinforcementCEN reinforcementCEN = supplementaryReinforcementCENStrategy.Proof(rail, i, dx, supplementaryReinforcementCEN);
                    anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement = reinforcementCEN;
                }
            }

            SetMaxEffectProof(rail);
        }

        /// <summary>
        /// Null or empty list runs the full search, anything else reuses the given reinforcements.
        /// The call to Proof(rail, dx) is virtual, so a subclass override runs here.
        /// </summary>
        public virtual void Proof(IRail rail, double dx, List<ISupplementaryReinforcement> existingReinforcement)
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

        private void ProofCEN(IRail rail, double dx, List<ISupplementaryReinforcement> existingReinforcement)
        {
            // An all-null list returns before SetMaxEffectProof, leaving MaxProofs and the
            // occupancy rate untouched. The list is indexed in step with rail.Anchors and needs an
            // entry for every anchor index.
            if (existingReinforcement.All(n => n == null)) return;

            SupplementaryReinforcementCENStrategy supplementaryReinforcementCENStrategy = new SupplementaryReinforcementCENStrategy(applicationService, CalculationModel);

            //Determine Reinforcement in anchors according to CEN TR or take from existing parameter
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                var anchor = rail.Anchors[i];
                var anchorProof = anchor.Proof as IAnchorProofEOTA;

                // A null entry leaves that anchor's stored reinforcement as it was; a non-null
                // entry of any type other than ISupplementaryReinforcementCENEOTA makes the
                // explicit cast throw.
                if (existingReinforcement[i] != null)
                    anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement = supplementaryReinforcementCENStrategy.Proof(rail, i, dx, (ISupplementaryReinforcementCENEOTA)existingReinforcement[i]);
            }

            SetMaxEffectProof(rail);
        }

        /// <summary>
        /// For each anchor with a reinforcement, raises Beta_SupplementaryReinforcement of the last
        /// occupancy-rate entry to that reinforcement's Beta and, when above 0.0001, to Beta_V_cp,
        /// and updates the anchor's MaxProofs.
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
                    // By operator precedence: replace when none is stored, or when (stored is EOTA
                    // and new is CEN, or new a is at most 0.001 mm above stored a) and not (a
                    // differs by under 0.0001 mm while new Beta is lower). Example: stored 100 mm
                    // Beta 0.6; new 100.00005 mm Beta 0.5 is rejected, new 100.0005 mm is taken.
                    if (maxProofs.SupplementaryReinforcement == null || ((maxProofs.SupplementaryReinforcement is ISupplementaryReinforcementEOTA &&
                        anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementCEN) ||
                        anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) - 0.001 <= maxProofs.SupplementaryReinforcement.a.Value(Linear.mm)) &&
                        !(maxProofs.SupplementaryReinforcement != null && Math.Abs(anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.a.Value(Linear.mm) - maxProofs.SupplementaryReinforcement.a.Value(Linear.mm)) < 0.0001
                        && anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement.Beta < maxProofs.SupplementaryReinforcement.Beta))
                    {
                        // Even when the test passes, a stored CEN reinforcement is not replaced by
                        // an EOTA one.
                        if (!(maxProofs.SupplementaryReinforcement is ISupplementaryReinforcementCEN &&
                            ((anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement is ISupplementaryReinforcementEOTA))))
                            maxProofs.SupplementaryReinforcement = anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement;
                    }

                    var shearAnchorProof = anchorProof.TempProofs.ShearAnchorProof;

                    // Beta_V_cp values up to 0.0001 are ignored; otherwise MaxProofs.V_cp keeps
                    // the shear proof with the highest Beta_V_cp. This runs only for anchors that
                    // have a reinforcement.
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
    }
}
