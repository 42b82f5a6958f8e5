using System;
using System.ComponentModel.Design;

namespace FentaVan.Extensions
{
    /// <summary>
    /// Typed access to service providers and containers; a service is keyed by the type argument.
    /// </summary>
    public static class ServiceContainerExtensions
    {
        /// <summary>
        /// The service registered for <typeparamref name="T"/>, or null.
        /// </summary>
        public static T GetService<T>(this IServiceProvider provider)
        {
            return (T)provider.GetService(typeof(T));
        }

        /// <summary>
        /// Registers <paramref name="service"/> under <typeparamref name="T"/> (the static type of the argument).
        /// </summary>
        public static void AddService<T>(this IServiceContainer container, T service)
        {
            container.AddService(typeof(T), service);
        }

        public static void RemoveService<T>(this IServiceContainer container)
        {
            container.RemoveService(typeof(T));
        }
    }
}
