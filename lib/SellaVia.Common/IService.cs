using System;

namespace SellaVia.Common
{
    /// <summary>
    /// A service held by the application services; Name identifies it.
    /// </summary>
    public interface IService : IDisposable
    {
        string Name { get; }
    }
}
