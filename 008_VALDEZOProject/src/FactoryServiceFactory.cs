/*
 * Creates a new FactoryService instance on every CreateService call.
 */
using SellaVia.Common;


namespace VALDEZO.Project
{
    public class FactoryServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new FactoryService();
        }
    }
}
