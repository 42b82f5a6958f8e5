using System;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Service that hands out the proof providers (e.g. IProofProviderIcc) once the application
    /// services have finished loading.
    /// </summary>
    public interface IProofProviderService : IService, IServiceProvider
    {
    }
}
