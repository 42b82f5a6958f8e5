/*
 * Factory named in service configuration; ApplicationServices creates it by reflection and calls
 * CreateService to obtain a MeasurementService.
 */
using Design = VALDEZO.Contracts;
using MB = SellaVia.Common;

namespace VALDEZO.Services
{
    public class MeasurementServiceFactory : MB.IServiceFactory
    {
        #region IServiceFactory Members

        public MB.IService CreateService()
        {
            return new MeasurementService();
        }

        #endregion
    }
}
