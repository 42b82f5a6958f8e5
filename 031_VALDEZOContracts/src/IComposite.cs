using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// This interface defines a composite.
    /// </summary>
    public interface IComposite
    {
        /// <summary>
        /// Child items; the structure can nest.
        /// </summary>
        List<IComposite> Items { get; }
    }
}
