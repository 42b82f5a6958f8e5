/*
 * Factory named in service configuration; ApplicationServices creates it by reflection and calls
 * CreateService to obtain a FocusService.
 */
using Design = VALDEZO.Contracts;
using MB = SellaVia.Common;

namespace VALDEZO.Services
{
    public class FocusServiceFactory : MB.IServiceFactory
    {
        #region IServiceFactory Members

        public MB.IService CreateService()
        {
            return new FocusService();
        }

        #endregion
    }
}
