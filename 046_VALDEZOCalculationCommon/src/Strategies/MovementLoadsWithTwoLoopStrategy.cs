/*
 * Variant of MovementLoadsStrategy that only inherits behaviour; its constructor forwards both
 * arguments to the base.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common.Strategies
{
    public class MovementLoadsWithTwoLoopStrategy : MovementLoadsStrategy
    {
        #region Constructor

        public MovementLoadsWithTwoLoopStrategy(IApplicationService applicationService, IAnchorProofStrategy anchorProofStrategy)
            : base(applicationService, anchorProofStrategy)
        {
        }

        #endregion
    }
}
