/*
 * Hands out a fresh VarNameService on every CreateService call through IServiceFactory.
 */
using SellaVia.Common;
using VALDEZO.Contracts;

namespace VALDEZO.Data
{
    public class VarNameServiceFactory : IServiceFactory
    {

        public SellaVia.Common.IService CreateService()
        {            
            return new VarNameService();
        }
    }

}
