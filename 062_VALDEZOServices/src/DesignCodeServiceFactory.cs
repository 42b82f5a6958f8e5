using Design = VALDEZO.Contracts;
using MB = SellaVia.Common;

namespace VALDEZO.Services
{
    /// <summary>
    /// Factory named in configuration that creates the DesignCodeService.
    /// </summary>
    public class DesignCodeServiceFactory : MB.IServiceFactory
    {
        #region IServiceFactory Members

        public MB.IService CreateService()
        {
            return new DesignCodeService();
        }

        #endregion
    }
}
