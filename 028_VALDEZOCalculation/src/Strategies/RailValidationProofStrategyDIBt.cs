/*
 * Builds the DIBt validation proof for a rail from the application service, the rail's position
 * and the rail itself, and stores it on the rail's proof so the inputs can be checked before
 * calculating.
 */
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Strategies
{
    /// <summary>
    /// Validation proof algorithm to be used for checking the final inputs before launching the calculation.
    /// </summary>
    class RailValidationProofStrategyDIBt : IRailValidationProofStrategy
    {
        #region Variables
        IApplicationService applicationService;
        #endregion Variables

        #region Constructors
        public RailValidationProofStrategyDIBt(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }
        #endregion Constructors

        #region Methods
        public void Proof(IPosition position, IRail rail, ICalculationModel model)
        {
            // getAs views the rail's proof as IRailProofDIBt, and the assignment replaces any
            // earlier validation proof; the model argument is not used here.
            rail.Proof.getAs<IRailProofDIBt>().ValidationProof = new RailValidationProofDIBt(applicationService, position, rail);
        }
        #endregion Methods
    }
}
