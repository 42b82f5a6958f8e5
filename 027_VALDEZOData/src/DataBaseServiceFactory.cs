/*
 * Hands out a fresh DataBaseService on every CreateService call through IServiceFactory.
 */
using SellaVia.Common;
using VALDEZO.Contracts;

namespace VALDEZO.Data
{
    public class DataBaseServiceFactory : IServiceFactory
    {
        public SellaVia.Common.IService CreateService()
        {
            return new DataBaseService();
        }
    }
}
