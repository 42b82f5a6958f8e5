using System.Collections.Generic;
using System.Linq;
using VALDEZO.Calculation.Factories;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation.EOTA.Factories
{
    /// <summary>
    /// Calculation variants for brackets under EOTA and EOTA-AUS: the bracket loads are put on each
    /// rail as for ETA-D, and each rail's model is then calculated by its own CalculationEOTA (or
    /// CalculationEOTAAUS).
    /// </summary>
    public class CalculationEOTABracketVariantsFactory : ICalculationVariantsFactory
    {
        private IApplicationService applicationService;

        private CalculationETADBracketVariantsFactory bracketLoadsFactory;

        public CalculationEOTABracketVariantsFactory(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.bracketLoadsFactory = new CalculationETADBracketVariantsFactory(applicationService) { getEA = applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>().getEA };
        }

        /// <summary>
        /// One variant per rail; null when there are no rails.
        /// </summary>
        public List<ICalculationVariant> CreatesCalculationVariant(IPosition position)
        {
            List<ICalculationVariant> variants = this.bracketLoadsFactory.CreatesCalculationVariant(position);
            if (variants == null)
                return null;

            return variants.Select(variant =>
            {
                CalculationEOTA calculationEOTA = position.Common.DesignCode == EDesignCode.EOTAAUS
                    ? new CalculationEOTAAUS(applicationService, 0)
                    : new CalculationEOTA(applicationService, 0);
                calculationEOTA.CalculationModel = ((CalculationBase)variant).CalculationModel;
                return (ICalculationVariant)calculationEOTA;
            }).ToList();
        }
    }
}
