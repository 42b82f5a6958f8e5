/*
 * Runs the fatigue-loading rail proof only when the position's additional load proof is fatigue
 * loading. The rail's previous result is cleared first, so in every other case the rail holds
 * none. The work is done by FatigueLoadingRailProofTotal.Calculate, and the finished object is
 * stored on the rail.
 */
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;

namespace VALDEZO.Calculation.EOTA.Strategies
{
    internal class FatigueLoadingRailProofStrategy : IFatigueLoadingRailProofStrategy
    {
        IApplicationService applicationService;
        ICalculationService CalculationService;
        public FatigueLoadingRailProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            CalculationService = applicationService.GetService<ICalculationService>();
        }

        public void Proof(IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
        {
            // Cancellation returns before the previous result is cleared, so that result stays on
            // the rail.
            if (CalculationService.CancellationPending) { return; }
            (rail.Proof as IRailProofEOTA).FatigueLoadingRailProofTotal = null;
            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;

            if (position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FatigueLoading) { return; }

            // Built from the application service and filled by Calculate before being attached.
            FatigueLoadingRailProofTotal proof = new FatigueLoadingRailProofTotal(applicationService);
            proof.Calculate(position, rail, boltsDiameter, model);

            (rail.Proof as IRailProofEOTA).FatigueLoadingRailProofTotal = proof as IFatigueLoadingRailProofTotal;
        }
    }
}
