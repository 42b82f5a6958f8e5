/*
 * Runs the EOTA calculation for the EOTAAUS design code. It differs from its base only in the
 * movement-loads strategy it installs.
 */
using SellaVia.Common;
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Calculation.EOTA.Strategies;
using VALDEZO.Contracts;
using VALDEZO.Validation;

namespace VALDEZO.Calculation.EOTA
{
    internal class CalculationEOTAAUS : CalculationEOTA, ICalculationEOTAAUS
    {
        #region Constructor

        public CalculationEOTAAUS(IApplicationService applicationService, int railLocationIndex) 
            : base(applicationService, railLocationIndex)
        {
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Builds the chain from the outside in: a two-loop movement-loads strategy, then the
        /// anchor proof strategy, then the supplementary-reinforcement strategy for the AUS code.
        /// All three share one application service.
        /// </summary>
        protected override void SetMovementLoadsStrategy()
        {
            movementLoadsStrategy =
                new MovementLoadsWithTwoLoopStrategy(applicationService,
                    new AnchorProofStrategy(applicationService,
                        new SupplementaryReinforcementAnyAnchorStrategyAUS(applicationService)));
        }

        #endregion
    }
}
