/*
 * Service factory whose CreateService returns a new PrintingService on every call.
 */
using SellaVia.Common;

namespace VALDEZO.Printing
{
    public class PrintingServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new PrintingService();
        }
    }
}
