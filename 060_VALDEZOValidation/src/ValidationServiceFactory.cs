namespace VALDEZO.Validation
{
    using SellaVia.Common;

    /// <summary>
    /// Reference class for the Validation service Factory.
    /// </summary>
    public class ValidationServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Each call returns a new, unconfigured service; it becomes usable only after
        /// OnApplicationServiceLoadFinished.
        /// </summary>
        public IService CreateService()
        {
            return new ValidationService();
        }
    }
}
