/*
 * Attaches a fire-exposure total to the rail's proof only when the position's additional load
 * proof is R60 or R90. The previous total is cleared first, so any other load case leaves the rail
 * without a fire result. When a fire case applies, a new FireExposureRailProofTotal is calculated
 * from the position, the rail, the bolt diameters and the calculation model, then stored.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Strategies
{
    internal class FireExposureRailProofStrategy : IFireExposureRailProofStrategy
    {
        #region Constructor

        public FireExposureRailProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        #endregion Constructor

        #region IFireExposureRailProofStrategy implementation

        public void Proof(IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
        {
            // Abbruch?
            if(CalculationService.CancellationPending)
                return;

            ((IRailProofETAD)rail.Proof).FireExposureRailProofTotal = null;

            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;
            // Because the total was cleared before this check, leaving here for a non-fire case
            // results in null, not a stale result.
            if(position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FireExposureR60 && position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FireExposureR90)
                return;

            FireExposureRailProofTotal fire = new FireExposureRailProofTotal(applicationService);
            // The total is stored only after Calculate returns, so if Calculate fails the property
            // stays null.
            fire.Calculate(position, rail, boltsDiameter, model);

            ((IRailProofETAD)rail.Proof).FireExposureRailProofTotal = fire;
        }

        #endregion IFireExposureRailProofStrategy implementation

        #region Private members

        private IApplicationService applicationService;

        #endregion Private members
    }
}
