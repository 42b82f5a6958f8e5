/*
 * Creates a new BoltProvider that has not yet been loaded.
 */
using SellaVia.Common;

namespace VALDEZO.Project.Bolt
{
    public class BoltProviderFactory : IServiceFactory
    {

        public IService CreateService()
        {
            return new BoltProvider();
        }
    }
}
