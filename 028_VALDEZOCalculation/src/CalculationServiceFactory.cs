/*
 * Factory that returns a new CalculationService on every CreateService call.
 */
using SellaVia.Common;

namespace VALDEZO.Calculation
{
    public class CalculationServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new CalculationService();
        }
    }
}
