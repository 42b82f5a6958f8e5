/*
 * Public factory that returns a fresh instance of the internal tender service on every
 * CreateService call.
 */
using SellaVia.Common;

namespace VALDEZO.Tender
{
    public class TenderServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new TenderService();
        }
    }
}
