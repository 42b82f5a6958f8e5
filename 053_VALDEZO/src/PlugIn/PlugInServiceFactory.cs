using SellaVia.Common;

namespace VALDEZO.PlugIn
{
    /// <summary>
    /// PlugIn Service Factory
    /// </summary>
    public class PlugInServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Create a new Instance of PlugIn Service
        /// </summary>
        /// <returns></returns>
        public IService CreateService()
        {
            // Each call builds a new service, which reads the section again.
            return new PlugInService();
        }
    }
}
