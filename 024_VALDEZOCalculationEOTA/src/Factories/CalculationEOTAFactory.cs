/*
 * Static creation points that build a CalculationEOTA or CalculationEOTAAUS for a given
 * application service and rail location index, and return each only through its contract
 * interface.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA.Factories
{
    public class CalculationEOTAFactory
    {
        public static ICalculationEOTA CreateCalculationEOTA(IApplicationService applicationService, int railLocationIndex)
        {
            return new CalculationEOTA(applicationService, railLocationIndex);
        }

        public static ICalculationEOTAAUS CreateCalculationEOTAAUS(IApplicationService applicationService, int railLocationIndex)
        {
            return new CalculationEOTAAUS(applicationService, railLocationIndex);
        }
    }
}
