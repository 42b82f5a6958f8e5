/*
 * A service that exposes the current rails; as an INotifyPropertyChanged it can tell bindings when
 * Rails changes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IRailProvider : IService, INotifyPropertyChanged
    {
        IEnumerable<IRail> Rails { get; }
    }
}
