/*
 * Adds fatigue-loading anchor proofs to each anchor of a rail when the position asks for fatigue
 * loading as its additional load proof. Per anchor it keeps the proof with the largest
 * BetaDeltaNRd_a, updates the anchor's maximum proofs and raises the rail's last occupancy rate.
 * Each anchor also gets its CSV protocol columns, filled with dashes when no fatigue proof
 * applies. Nothing is done once CalculationService.CancellationPending is set.
 */
using SellaVia.ExcelReport.Contracts;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;

namespace VALDEZO.Calculation
{
    internal class FatigueLoadungAnchorProofStrategy : IFatigueLoadungAnchorProofStrategy
    {
        private IApplicationService applicationService;

        public FatigueLoadungAnchorProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        /// <summary>
        /// deltaNAnchorReaction is read in Newtons by anchor index, so it needs at least one entry
        /// per anchor; dx is only passed on to each new proof.
        /// </summary>
        public void Proof(IRail rail, List<double> deltaNAnchorReaction, double dx)
        {
            if (CalculationService.CancellationPending)
            {
                return;
            }

            var globalPosition = applicationService.GetService<IViewController>().Model as IPosition;

            if (globalPosition.Loads.AdditionalLoadProof != EAdditionalLoadProof.FatigueLoading)
            {
                // Without fatigue loading, only the CSV placeholders are written, keeping the
                // columns aligned for every anchor row.
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    CSVProtocol(i, rail.Anchors.Count, null);
                }
            }
            else
            {
                var valueService = applicationService.GetService<IValueService>();
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    var anchorProof = rail.Anchors[i].Proof as IAnchorProofETAD;

                    var fatigueLoadingAnchorProof = new FatigueLoadingAnchorProof(valueService, globalPosition, rail, MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create(deltaNAnchorReaction[i], Pointload.N), dx);
                    // The stored proof is replaced only by a higher ratio, so repeated calls keep
                    // the governing one. Example: stored 0.4 with new 0.6 is replaced, while new
                    // 0.3 keeps 0.4.
                    if (anchorProof.FatigueLoadingAnchorProof == null || anchorProof.FatigueLoadingAnchorProof.BetaDeltaNRd_a < fatigueLoadingAnchorProof.BetaDeltaNRd_a)
                    {
                        anchorProof.FatigueLoadingAnchorProof = fatigueLoadingAnchorProof;
                    }
                    // The stored governing proof is passed here, while the CSV below records the
                    // proof just computed for this call.
                    SetMaxEffectProof(rail, anchorProof, anchorProof.FatigueLoadingAnchorProof);
                    CSVProtocol(i, rail.Anchors.Count, fatigueLoadingAnchorProof);
                }
            }
        }

        private void SetMaxEffectProof(IRail rail, IAnchorProofETAD anchorProof, IFatigueLoadingAnchorProof fatigueLoadingAnchorProof)
        {
            var maxProof = anchorProof.MaxProofs;
            // Ratios at or below 1E-4 leave both the maximum proofs and the occupancy rate
            // unchanged.
            if (fatigueLoadingAnchorProof.BetaDeltaNRd_a > 1E-4)
            {
                if (maxProof.DeltaN == null ||
                    maxProof.DeltaN.BetaDeltaNRd_a < fatigueLoadingAnchorProof.BetaDeltaNRd_a)
                {
                    maxProof.DeltaN = fatigueLoadingAnchorProof;
                }
                // Only the last occupancy-rate entry of the rail is raised, and it is never
                // lowered.
                var occupancyRate = rail.OccupancyRate[rail.OccupancyRate.Count - 1] as RailOccupancyRateETAD;
                occupancyRate.Beta_DeltaN = Math.Max(occupancyRate.Beta_DeltaN, fatigueLoadingAnchorProof.BetaDeltaNRd_a);
            };
        }


        private void CSVProtocol(int anchorIndex, int anchorCount, IFatigueLoadingAnchorProof fatigueLoadingAnchorProof)
        {
            var csvReportingService = applicationService.GetService<VALDEZO.Contracts.ICSVReportingService>();

            if ((csvReportingService == null || !csvReportingService.Enabled))
            {
                return;
            }

            var lineNumber = csvReportingService.LineCount - anchorCount + anchorIndex;

            if (fatigueLoadingAnchorProof != null)
            {
                csvReportingService.Append(lineNumber, $"{fatigueLoadingAnchorProof.BetaDeltaNRd_a:0.###};");
                csvReportingService.Append(lineNumber, $"{fatigueLoadingAnchorProof.DeltaNad.Value(Pointload.kN):0.###};");
                csvReportingService.Append(lineNumber, $"{fatigueLoadingAnchorProof.DeltaNRd_a.Value(Pointload.kN):0.###};");
            }
            else
            {
                // Three dashes stand in for the three values above, so every row keeps the same
                // column count.
                csvReportingService.Append(lineNumber, $"-;-;-;");
            }
        }
    }
}
