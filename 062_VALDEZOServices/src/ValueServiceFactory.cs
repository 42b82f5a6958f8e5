/*
 * Factory named in service configuration; ApplicationServices creates it by reflection and calls
 * CreateService to obtain a ValueService.
 */
using Design = VALDEZO.Contracts;
using MB = SellaVia.Common;

namespace VALDEZO.Services
{
    public class ValueServiceFactory : MB.IServiceFactory
    {
        #region IServiceFactory Members

        public MB.IService CreateService()
        {
            return new ValueService();
        }

        #endregion
    }
}
