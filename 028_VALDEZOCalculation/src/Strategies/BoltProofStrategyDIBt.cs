/*
 * Runs the DIBt bolt proof for one rail. Any earlier total is cleared first, a BoltProofTotalDIBt
 * is built for the rail location index given at construction, and it is calculated against the
 * current position model. The total is attached to the rail's proof only after that calculation
 * returns.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Strategies
{
    internal class BoltProofStrategyDIBt : IBoltProofStrategy
    {
        #region Constructor

        public BoltProofStrategyDIBt(IApplicationService applicationService, int railLocationIndex)
        {
            this.applicationService = applicationService;
            this.railLocationIndex = railLocationIndex;
        }

        #endregion Constructor

        #region IRailProofStrategy implementation

        public void Proof(IRail rail)
        {
            // Abbruch?
            if(CalculationService.CancellationPending)
                return;

            this.rail = rail;

            ((IRailProofDIBt)rail.Proof).BoltProofTotal = null;

            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;

            // The total is assigned only after Calculate returns, so if Calculate throws, the
            // rail's BoltProofTotal stays null.
            BoltProofTotalDIBt bpt = new BoltProofTotalDIBt(applicationService, railLocationIndex);
            bpt.Calculate(position, rail);

            ((IRailProofDIBt)rail.Proof).BoltProofTotal = bpt;
        }

        #endregion IRailProofStrategy implementation

        #region Private members

        private IApplicationService applicationService;
        private IRail rail;
        /// <summary>
        /// The -1 default is always replaced by the constructor argument.
        /// </summary>
        private int railLocationIndex = -1;

        #endregion Private members
    }
}
