/*
 * Builds the ETAD validation proof for a rail from the application service, the rail's position,
 * the rail and the calculation model, and stores it on the rail's proof for checking inputs.
 */
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Strategies
{
    /// <summary>
    /// Validation proof algorithm to be used for checking the final inputs before launching the calculation.
    /// </summary>
    class RailValidationProofStrategyETAD : IRailValidationProofStrategy
    {
        #region Variables
        IApplicationService applicationService;
        #endregion Variables

        #region Constructors
        public RailValidationProofStrategyETAD(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }
        #endregion Constructors

        #region Methods
        public void Proof(IPosition position, IRail rail, ICalculationModel model)
        {
            // getAs views the rail's proof as IRailProofETAD, and each call replaces any
            // validation proof set before; unlike the DIBt variant, the model is passed on.
            rail.Proof.getAs<IRailProofETAD>().ValidationProof = new RailValidationProofETAD(applicationService, position, rail, model);
        }
        #endregion Methods
    }
}
