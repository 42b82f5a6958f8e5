using System.Collections.Generic;
using System.Collections.Specialized;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Anchors of a rail as a list that reports its changes.
    /// </summary>
    public interface IAnchorCollection : IList<IAnchor>, INotifyCollectionChanged
    {
    }
}
