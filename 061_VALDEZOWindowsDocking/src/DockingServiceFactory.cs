/*
 * Creates a new DockingService each time IServiceFactory asks for one.
 */
using SellaVia.Common;

namespace VALDEZO.Windows.Docking
{
    public class DockingServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new DockingService();
        }
    }
}
