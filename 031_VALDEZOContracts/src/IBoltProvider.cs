using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Service that supplies the predefined bolts.
    /// </summary>
    public interface IBoltProvider : IService
    {
        #region Properties

        /// <summary>
        /// Liste aller vordefinierter Schrauben
        /// </summary>
        IEnumerable<IBolt> Bolts { get; }

        #endregion Properties
    }
}
