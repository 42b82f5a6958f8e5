using SellaVia.Common;

namespace VALDEZO.valdeVik.Services
{
    /// <summary>
    /// Creates the valdeVik exchange service (ImbAECService); each call returns a new instance.
    /// </summary>
    public class valdeVikServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new valdeVikService();
        }
    }
}
