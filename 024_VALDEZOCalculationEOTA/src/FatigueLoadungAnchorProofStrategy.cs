/*
 * Checks every anchor of a rail against fatigue loading, using that anchor's delta-N reaction, and
 * keeps the worst result. Proof stops early when a calculation cancel is pending or when the
 * current position's additional load proof is not FatigueLoading. Otherwise, for each anchor it
 * builds a new fatigue proof and stores it in the anchor's TempProofs only if its BetaDeltaNRd_a
 * is higher. SetMaxEffectProof then passes the stored worst proof on to the anchor's MaxProofs and
 * to the rail's last occupancy-rate entry. deltaNAnchorReaction is read by anchor index, so it
 * needs at least as many entries as rail.Anchors.
 */
using System.Collections.Generic;

using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    class FatigueLoadungAnchorProofStrategy : IFatigueLoadungAnchorProofStrategy
    {
        private IApplicationService applicationService;
        private ICalculationService CalculationService;
        public FatigueLoadungAnchorProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            CalculationService = applicationService.GetService<ICalculationService>();
        }
        public void Proof(IRail rail, List<double> deltaNAnchorReaction, double dx)
        {
            if (CalculationService.CancellationPending)
                return;
            var position = applicationService.GetService<IViewController>().Model as IPosition;
            if (position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FatigueLoading)
                return;
            IAnchorProofEOTA anchorProof;
            var valueService = applicationService.GetService<IValueService>();
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                anchorProof = rail.Anchors[i].Proof as IAnchorProofEOTA;
                IFatigueLoadingAnchorProof newFatigueLoadingAnchorProof = new FatigueLoadingAnchorProof(valueService, position, rail, 
                Pointload.Create(deltaNAnchorReaction[i], Pointload.N) , dx);
                // The stored proof is replaced only when the new utilisation is strictly greater,
                // so on repeated calls a tie keeps the earlier proof.
                if (anchorProof.TempProofs.FatigueLoadingAnchorProof == null ||
                    anchorProof.TempProofs.FatigueLoadingAnchorProof.BetaDeltaNRd_a < newFatigueLoadingAnchorProof.BetaDeltaNRd_a)
                    anchorProof.TempProofs.FatigueLoadingAnchorProof = newFatigueLoadingAnchorProof;
                // This passes the stored worst proof, not the one just built, so MaxProofs and the
                // occupancy rate always see the current maximum for this anchor.
                SetMaxEffectProof(rail, anchorProof, anchorProof.TempProofs.FatigueLoadingAnchorProof);
            }
        }
        private void SetMaxEffectProof(IRail rail, IAnchorProofEOTA anchorProof, IFatigueLoadingAnchorProof fatigueLoadingAnchorProof)
        {
            var AnchorMaxEffects = anchorProof.MaxProofs;
            // A utilisation at or below 0.0001 changes neither DeltaN nor the occupancy rate.
            if (fatigueLoadingAnchorProof.BetaDeltaNRd_a > 0.0001)
            {
                if (AnchorMaxEffects.DeltaN == null || AnchorMaxEffects.DeltaN.BetaDeltaNRd_a < fatigueLoadingAnchorProof.BetaDeltaNRd_a)
                    AnchorMaxEffects.DeltaN = fatigueLoadingAnchorProof;
                // Only the last entry in rail.OccupancyRate is updated, so that entry must be a
                // RailOccupancyRateEOTA.
                var occupancyRate = rail.OccupancyRate[rail.OccupancyRate.Count - 1] as RailOccupancyRateEOTA;
                // The negated >= also overwrites a NaN Beta_DeltaN. For example, with Beta_DeltaN
                // NaN the comparison is false, the negation is true, and the new value is stored.
                if (!(occupancyRate.Beta_DeltaN >= fatigueLoadingAnchorProof.BetaDeltaNRd_a))
                    occupancyRate.Beta_DeltaN = fatigueLoadingAnchorProof.BetaDeltaNRd_a;
            }
        }
    }
}
