/*
 * Creates a new PlusService on each call, and each one loads the stored unlock state in its
 * constructor.
 */
using SellaVia.Common;

namespace VALDEZO.Extended
{
    public class PlusServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new PlusService();
        }
    }
}
