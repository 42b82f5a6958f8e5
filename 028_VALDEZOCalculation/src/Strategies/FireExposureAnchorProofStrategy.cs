/*
 * Checks each anchor of a rail under fire exposure for one load offset dx. This runs only when the
 * position's additional load proof is R60 or R90. A FireExposureAnchorProof is built from the
 * tension and shear design forces already stored on each anchor. The anchor keeps whichever proof,
 * across repeated calls, has the highest governing ratio, and SetMaxEffectProof updates the
 * per-ratio maxima and the rail's last occupancy-rate entry. Each call also appends one CSV row
 * segment per anchor. Outside fire cases, only placeholder columns are written.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;

namespace VALDEZO.Calculation.Strategies
{
    internal class FireExposureAnchorProofStrategy : IFireExposureAnchorProofStrategy
    {
        #region Constructor

        public FireExposureAnchorProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        #endregion Constructor

        #region IFireExposureAnchorProofStrategy implementation

        public void Proof(IRail rail, double dx)
        {
            // Abbruch?
            if(CalculationService.CancellationPending)
                return;

            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;

            // Placeholders are still written for each anchor, so the CSV rows keep the same
            // columns whether or not a fire case applies.
            if(position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FireExposureR60 && position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FireExposureR90)
            {
                for(int boltIndex = 0; boltIndex < rail.Anchors.Count; boltIndex++)
                    CSVProtocol(boltIndex, rail.Anchors.Count, null);
                return;
            }

            IValueService valueService = applicationService.GetService<IValueService>();
            for(int boltIndex = 0; boltIndex < rail.Anchors.Count; boltIndex++)
            {
                IAnchorProofETAD ap = rail.Anchors[boltIndex].Proof as IAnchorProofETAD;

                // Relies on TensionAnchorProof and ShearAnchorProof already being set on the
                // anchor, since their NaEd and VaEd feed the fire proof.
                IFireExposureAnchorProof fireExposureAnchorProof = new FireExposureAnchorProof(valueService, position, rail, ap.TensionAnchorProof.NaEd, ap.ShearAnchorProof.VaEd);
                ((IAnchorProofMaxEffect)fireExposureAnchorProof).dx[Linear.mm] = dx;

                // The governing ratio is the largest of the three. For example, a stored proof at
                // 0.6 is replaced by a new one at 0.7. The comparison is strict, so a tie keeps
                // the proof from the earlier offset.
                if(ap.FireExposureAnchorProof == null || Math.Max(Math.Max(ap.FireExposureAnchorProof.BetaNRd_fi_a, ap.FireExposureAnchorProof.BetaVRd_fi_a), ap.FireExposureAnchorProof.BetaNdfia2_BetaVdfia2) < Math.Max(Math.Max(fireExposureAnchorProof.BetaNRd_fi_a, fireExposureAnchorProof.BetaVRd_fi_a), fireExposureAnchorProof.BetaNdfia2_BetaVdfia2))
                    ap.FireExposureAnchorProof = fireExposureAnchorProof;

                // Passes the proof just computed, so each component maximum and the occupancy
                // rates see this shift's own rates.
                SetMaxEffectProof(rail, ap, fireExposureAnchorProof);

                // The row gets this offset's proof, which may differ from the one kept on the
                // anchor.
                CSVProtocol(boltIndex, rail.Anchors.Count, fireExposureAnchorProof);
            }
        }

        /// <summary>
        /// Updates the per-anchor maxima for each ratio and raises the rail's last occupancy-rate
        /// entry to at least it; ratios at or below 0.0001 are treated as absent.
        /// </summary>
        private void SetMaxEffectProof(IRail rail, IAnchorProofETAD anchorProof, IFireExposureAnchorProof fireExposureAnchorProof)
        {
            IAnchorMaxProofsETAD maxProofs = anchorProof.MaxProofs;
            // Only the last occupancy-rate entry is raised, so the rail must already have at least
            // one entry.
            var occupancyRate = rail.OccupancyRate[rail.OccupancyRate.Count - 1] as RailOccupancyRateETAD;

            if(fireExposureAnchorProof.BetaNRd_fi_a > 0.0001)
            {
                // Each ratio keeps its own maximum proof, so the three slots may point at proofs
                // from different offsets.
                if(maxProofs.N_fi_a == null || maxProofs.N_fi_a.BetaNRd_fi_a < fireExposureAnchorProof.BetaNRd_fi_a)
                    maxProofs.N_fi_a = fireExposureAnchorProof;
                occupancyRate.Beta_N_fi_a = Math.Max(occupancyRate.Beta_N_fi_a, fireExposureAnchorProof.BetaNRd_fi_a);
            }

            if(fireExposureAnchorProof.BetaVRd_fi_a > 0.0001)
            {
                if(maxProofs.V_fi_a == null || maxProofs.V_fi_a.BetaVRd_fi_a < fireExposureAnchorProof.BetaVRd_fi_a)
                    maxProofs.V_fi_a = fireExposureAnchorProof;
                occupancyRate.Beta_V_fi_a = Math.Max(occupancyRate.Beta_V_fi_a, fireExposureAnchorProof.BetaVRd_fi_a);
            }

            if(fireExposureAnchorProof.BetaNdfia2_BetaVdfia2 > 0.0001)
            {
                if(maxProofs.N_V_fi_a_Interaction == null || maxProofs.N_V_fi_a_Interaction.BetaNdfia2_BetaVdfia2 < fireExposureAnchorProof.BetaNdfia2_BetaVdfia2)
                    maxProofs.N_V_fi_a_Interaction = fireExposureAnchorProof;
                occupancyRate.Beta_N_V_fi_a_Interaction = Math.Max(occupancyRate.Beta_N_V_fi_a_Interaction, fireExposureAnchorProof.BetaNdfia2_BetaVdfia2);
            }
        }

        /// <summary>
        /// Writes seven semicolon-terminated columns to the CSV row of one anchor, with values
        /// formatted to at most three decimals. Without a proof, it writes seven dashes instead.
        /// Nothing is written when the reporting service is missing or disabled.
        /// </summary>
        private void CSVProtocol(int anchorIndex, int anchorCount, IFireExposureAnchorProof fireExposureAnchorProof)
        {
            ICSVReportingService csvReportingService = applicationService.GetService<ICSVReportingService>();
            if(csvReportingService == null || csvReportingService.Enabled == false)
                return;

            int lineIndex = csvReportingService.LineCount - anchorCount + anchorIndex;
            if(fireExposureAnchorProof != null)
            {
                csvReportingService.Append(lineIndex, string.Format("{0:0.###};", fireExposureAnchorProof.BetaNRd_fi_a));
                csvReportingService.Append(lineIndex, string.Format("{0:0.###};", fireExposureAnchorProof.BetaVRd_fi_a));
                csvReportingService.Append(lineIndex, string.Format("{0:0.###};", fireExposureAnchorProof.BetaNdfia2_BetaVdfia2));
                csvReportingService.Append(lineIndex, string.Format("{0:0.###};", fireExposureAnchorProof.Nad[Pointload.kN]));
                csvReportingService.Append(lineIndex, string.Format("{0:0.###};", fireExposureAnchorProof.NRd_fi_a[Pointload.kN]));
                csvReportingService.Append(lineIndex, string.Format("{0:0.###};", fireExposureAnchorProof.Vad[Pointload.kN]));
                csvReportingService.Append(lineIndex, string.Format("{0:0.###};", fireExposureAnchorProof.VRd_fi_a[Pointload.kN]));
            }
            else
                csvReportingService.Append(lineIndex, "-;-;-;-;-;-;-;");
        }

        #endregion IFireExposureAnchorProofStrategy implementation

        #region Private members

        private IApplicationService applicationService;

        #endregion Private members
    }
}
