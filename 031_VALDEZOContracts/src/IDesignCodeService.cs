using SellaVia.Common;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// The service can be enumerated to list all design codes, and it can also be indexed by an
    /// EDesignCode.
    /// </summary>
    public interface IDesignCodeService : IService, IEnumerable<IDesignCode>
    {
        /// <summary>
        /// Liefert ein IDesignCode Objekt für den angegebenen DesignCode zurück.
        /// </summary>
        IDesignCode this[EDesignCode designCode] { get; }
    }
}
