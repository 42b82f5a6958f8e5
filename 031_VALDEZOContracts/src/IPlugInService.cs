/*
 * Exposes the plug-in proxies as one mutable List.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IPlugInService : IService
    {
        List<IPlugInProxy> List { get; }
    }
}
