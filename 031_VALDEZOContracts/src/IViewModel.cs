using System;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// A view model that a service or a part hands to its view; it frees what it holds on Dispose.
    /// </summary>
    public interface IViewModel : IDisposable
    {
    }
}
