/*
 * A service locator: GetService returns a service by type T, optionally seen as R, which T must
 * implement; CreateNewRuntime returns another service, and CurrentRuntime reports an int.
 */
using SellaVia.Common;
using System;

namespace VALDEZO.Contracts
{
    public interface IApplicationService : IApplicationServices, IService, IDisposable
    {
        T GetService<T>() where T : class, IService;
        R GetService<T, R>() where T : class, IService, R where R : class;
        IApplicationService CreateNewRuntime();
        int CurrentRuntime { get; }
    }
}
