using System;

namespace SellaVia.Common
{
    /// <summary>
    /// Registry of the application's services, looked up by type.
    /// </summary>
    public interface IApplicationServices
    {
        void AddService(IService service);
        void AddService(Type serviceType);
        /// <summary>
        /// Returns the service of the given type or interface, or null.
        /// </summary>
        IService GetService(Type serviceType);
        void RemoveService(Type serviceType);
    }
}
