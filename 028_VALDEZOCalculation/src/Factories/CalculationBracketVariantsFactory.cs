/*
 * Chooses a bracket variants factory from the position's design code and returns whatever variants
 * that factory builds. ETAD, ETACN and ETAAUS share the ETAD factory. ICC has its own factory.
 * EOTA and EOTAAUS share the EOTA factory. A new strategy is built on every call and receives the
 * same application service. Any other design code matches no case and leaves the strategy null.
 */
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Factories
{
    class CalculationBracketVariantsFactory : ICalculationVariantsFactory
    {
        IApplicationService applicationService;

        public CalculationBracketVariantsFactory(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        public List<ICalculationVariant> CreatesCalculationVariant(IPosition position)
        {
            ICalculationVariantsFactory strategy = null;

            switch(position.Common.DesignCode)
            {
                case EDesignCode.ETAD:
                    {
                        strategy = new CalculationETADBracketVariantsFactory(applicationService);
                    }
                    break;
                case EDesignCode.ICC:
                    {
                        strategy = new ICC.Factories.CalculationICCBracketVariantsFactory(applicationService);
                    }
                    break;
                case EDesignCode.ETACN:
                    {
                        strategy = new CalculationETADBracketVariantsFactory(applicationService);
                    }
                    break;
                case EDesignCode.EOTA:
                    {
                        strategy = new EOTA.Factories.CalculationEOTABracketVariantsFactory(applicationService);
                    }
                    break;
                case EDesignCode.ETAAUS:
                    {
                        strategy = new CalculationETADBracketVariantsFactory(applicationService);
                    }
                    break;
                case EDesignCode.EOTAAUS:
                    {
                        strategy = new EOTA.Factories.CalculationEOTABracketVariantsFactory(applicationService);
                    }
                    break;
            }

            // An unmatched design code returns null rather than an empty list, so callers must
            // check for null.
            return strategy == null ? null : strategy.CreatesCalculationVariant(position);
        }
    }
}
