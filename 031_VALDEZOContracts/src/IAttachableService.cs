using System;
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Listeners register through attach and leave through detach.
    /// </summary>
    public interface IAttachableService<ServiceListener> : IService where ServiceListener : IServiceListener
    {
        /// <summary>
        /// Registriert einen Observer für den Service
        /// </summary>
        /// <param name="client">Observer</param>
        /// <returns>true, wenn der Observer hinzugefügt werden konnte, false wenn nicht</returns>
        Boolean attach(ServiceListener client);

        /// <summary>
        /// Entfernt einen Observer für den Service
        /// </summary>
        /// <param name="client">Observer</param>
        /// <returns>true, wenn der Observer entfernt werden konnte, false wenn nicht</returns>
        Boolean detach(ServiceListener client);

    }
}
