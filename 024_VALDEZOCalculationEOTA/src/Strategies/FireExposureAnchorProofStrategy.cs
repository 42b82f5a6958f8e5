/*
 * Runs the fire-exposure anchor proof for one load shift dx, but only for R60 or R90 fire
 * exposure. For each anchor, it builds a fire proof from that anchor's temporary tension and shear
 * design forces. It keeps in TempProofs whichever proof, old or new, has the higher governing
 * rate. SetMaxEffectProof then records per-anchor maxima and raises the rail's last occupancy
 * entry. Calling it once per shift accumulates the worst case across shifts.
 */
using System;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;


namespace VALDEZO.Calculation.EOTA.Strategies
{
    internal class FireExposureAnchorProofStrategy : IFireExposureAnchorProofStrategy
    {
        IApplicationService applicationService;
        ICalculationService CalculationService;
        public FireExposureAnchorProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            CalculationService = applicationService.GetService<ICalculationService>();
        }

        /// <summary>
        /// Returns at once when cancellation is pending.
        /// </summary>
        public void Proof(IRail rail, double dx)
        {
            if (CalculationService.CancellationPending) { return; }
            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;

            if (position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FireExposureR60 &&
                position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FireExposureR90) { return; }

            IAnchorProofEOTA anchorProof;

            IValueService valueService = applicationService.GetService<IValueService>();

            for (int i = 0; i < rail.Anchors.Count; i++)
            {

                anchorProof = rail.Anchors[i].Proof as IAnchorProofEOTA;

                // Reads NaEd and VaEd from the anchor's temporary tension and shear proofs, so
                // those proofs must be set for the anchor beforehand.
                IFireExposureAnchorProof proof =
                    new FireExposureAnchorProof(valueService, position, rail, anchorProof.TempProofs.TensionAnchorProof.NaEd, anchorProof.TempProofs.ShearAnchorProof.VaEd);

                proof.dx[Linear.mm] = dx;

                // The governing rate is the largest of the tension, shear and interaction rates.
                // For example, an existing (0.5, 0.3, 0.4) gives 0.5 and a new (0.2, 0.6, 0.1)
                // gives 0.6, so the new proof replaces it. An equal rate keeps the existing proof.
                if ((anchorProof.TempProofs.FireExposureAnchorProof == null) ||
                    ((Math.Max(Math.Max(anchorProof.TempProofs.FireExposureAnchorProof.BetaNRd_fi_a,
                    anchorProof.TempProofs.FireExposureAnchorProof.BetaVRd_fi_a), anchorProof.TempProofs.FireExposureAnchorProof.BetaNdfia2_BetaVdfia2) <
                    (Math.Max(Math.Max(proof.BetaNRd_fi_a,
                    proof.BetaVRd_fi_a), proof.BetaNdfia2_BetaVdfia2)))))
                {
                    anchorProof.TempProofs.FireExposureAnchorProof = proof;
                }
                // Runs with this shift's proof, so each component maximum and the occupancy rates
                // see this shift's own rates.
                SetMaxEffectProof(rail, anchorProof, proof);
            }
        }

        /// <summary>
        /// Records the highest tension, shear and interaction rates per anchor and raises the last
        /// occupancy rate entry of the rail to at least them.
        /// </summary>
        private void SetMaxEffectProof(IRail rail, IAnchorProofEOTA anchorProof, IFireExposureAnchorProof fireExposureAnchorProof)
        {
            IAnchorMaxProofsEOTA maxProofs = anchorProof.MaxProofs;
            // Only the last occupancy-rate entry of the rail is raised; it is cast to the EOTA
            // type to reach the fire rates.
            var occupancyRate = rail.OccupancyRate[rail.OccupancyRate.Count - 1] as RailOccupancyRateEOTA;

            // Rates of 0.0001 or less count as no load, so they touch neither the maxima nor the
            // occupancy rate.
            if (fireExposureAnchorProof.BetaNRd_fi_a > 0.0001)
            {
                // A missing maximum is filled with the first non-negligible proof; later only a
                // strictly higher tension rate replaces it.
                if ((maxProofs.N_fi_a == null) ||
                    (maxProofs.N_fi_a.BetaNRd_fi_a < fireExposureAnchorProof.BetaNRd_fi_a))
                {
                    maxProofs.N_fi_a = fireExposureAnchorProof;
                }
                occupancyRate.Beta_N_fi_a = Math.Max(occupancyRate.Beta_N_fi_a, fireExposureAnchorProof.BetaNRd_fi_a);
            }

            if (fireExposureAnchorProof.BetaVRd_fi_a > 0.0001)
            {
                if ((maxProofs.V_fi_a == null) ||
                    (maxProofs.V_fi_a.BetaVRd_fi_a < fireExposureAnchorProof.BetaVRd_fi_a))
                {
                    maxProofs.V_fi_a = fireExposureAnchorProof;
                }
                occupancyRate.Beta_V_fi_a = Math.Max(occupancyRate.Beta_V_fi_a, fireExposureAnchorProof.BetaVRd_fi_a);
            }

            // The interaction rate follows the same rule as tension and shear, with its own
            // maximum slot and occupancy field.
            if (fireExposureAnchorProof.BetaNdfia2_BetaVdfia2 > 0.0001)
            {
                if ((maxProofs.N_V_fi_a_Interaction == null) ||
                   (maxProofs.N_V_fi_a_Interaction.BetaNdfia2_BetaVdfia2 < fireExposureAnchorProof.BetaNdfia2_BetaVdfia2))
                {
                    maxProofs.N_V_fi_a_Interaction = fireExposureAnchorProof;
                }
                occupancyRate.Beta_N_V_fi_a_Interaction = Math.Max(occupancyRate.Beta_N_V_fi_a_Interaction, fireExposureAnchorProof.BetaNdfia2_BetaVdfia2);
            }
        }
    }
}
