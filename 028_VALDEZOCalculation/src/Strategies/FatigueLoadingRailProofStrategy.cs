/*
 * Attaches a fatigue-loading total to the rail's proof only when the position's additional load
 * proof is FatigueLoading. The earlier total is cleared before that check, so in every other case
 * the rail ends with no fatigue result. When the case applies, a new FatigueLoadingRailProofTotal
 * is calculated from the position, the rail, the bolt diameters and the calculation model.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Strategies
{
    internal class FatigueLoadingRailProofStrategy : IFatigueLoadingRailProofStrategy
    {
        #region Constructor

        public FatigueLoadingRailProofStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        #endregion Constructor

        #region IFatigueLoadingRailProofStrategy implementation

        public void Proof(IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
        {
            // Abbruch?
            if(CalculationService.CancellationPending)
                return;

            ((IRailProofETAD)rail.Proof).FatigueLoadingRailProofTotal = null;

            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;
            // The property was already cleared above, so returning here leaves it null rather than
            // keeping a result from an earlier run.
            if(position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FatigueLoading)
                return;

            FatigueLoadingRailProofTotal flrp = new FatigueLoadingRailProofTotal(applicationService);
            // The result is attached only after Calculate finishes.
            flrp.Calculate(position, rail, boltsDiameter, model);

            ((IRailProofETAD)rail.Proof).FatigueLoadingRailProofTotal = flrp;
        }

        #endregion IFatigueLoadingRailProofStrategy implementation

        #region Private members

        private IApplicationService applicationService;

        #endregion Private members
    }
}
