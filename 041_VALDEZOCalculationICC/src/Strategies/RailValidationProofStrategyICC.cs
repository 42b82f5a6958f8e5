/*
 * Attaches a new RailValidationProofICC, built from the stored application service, the position,
 * the rail and the calculation model, to the rail's ICC proof, replacing any earlier validation
 * proof.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation.ICC.Strategies
{
    class RailValidationProofStrategyICC : IRailValidationProofStrategy
    {
        private IApplicationService applicationService;

        public RailValidationProofStrategyICC(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        public void Proof(IPosition position, IRail rail, ICalculationModel model)
        {
            rail.Proof.getAs<IRailProofICC>().ValidationProof = new RailValidationProofICC(applicationService, position, rail, model);
        }
    }
}
