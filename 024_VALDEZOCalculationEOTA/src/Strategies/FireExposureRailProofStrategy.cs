/*
 * Runs the fire-exposure rail proof only when the position requires R60 or R90 fire exposure. The
 * rail's previous result is cleared beforehand, so any other setting leaves the rail without one.
 * FireExposureRailProofTotal.Calculate does the work from the position, rail, bolt diameters and
 * model, and the result is stored on the rail.
 */
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;

namespace VALDEZO.Calculation.EOTA.Strategies
{
    internal class FireExposureRailProofStrategy : IFireExposureRailProofStrategy
    {
        IApplicationService applicationService;
        ICalculationService CalculationService;
        public FireExposureRailProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            CalculationService = applicationService.GetService<ICalculationService>();

        }

        public void Proof(IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
        {
            // Cancellation returns before clearing, leaving the earlier fire result in place.
            if (CalculationService.CancellationPending) { return; }
            (rail.Proof as IRailProofEOTA).FireExposureRailProofTotal = null;
            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;

            if (position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FireExposureR60 &&
                position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FireExposureR90) { return; }

            // Created and calculated completely before being attached to the rail.
            FireExposureRailProofTotal proof = new FireExposureRailProofTotal(applicationService);
            proof.Calculate(position, rail, boltsDiameter, model);

            (rail.Proof as IRailProofEOTA).FireExposureRailProofTotal = proof as IFireExposureRailProofTotal;
        }
    }
}
