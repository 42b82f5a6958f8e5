/*
 * Returns a new ViewController from every CreateService call, with no caching or shared instance.
 */
using SellaVia.Common;
using SellaVia.Measurement;

namespace VALDEZO.Project
{
    public class ViewControllerFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new ViewController();
        }
    }
}
