/*
 * Builds a RailValidationProofEOTA from the application service, position, rail and model, and
 * stores it on the rail's proof viewed as IRailProofEOTA.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA.Strategies
{
    class RailValidationProofStrategyEOTA : IRailValidationProofStrategy
    {
        private IApplicationService applicationService;

        public RailValidationProofStrategyEOTA(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        public void Proof(VALDEZO.Contracts.IPosition position, VALDEZO.Contracts.IRail rail, VALDEZO.Contracts.ICalculationModel model)
        {
            rail.Proof.getAs<IRailProofEOTA>().ValidationProof = new RailValidationProofEOTA(this.applicationService, position, rail, model);
        }

    }
}
