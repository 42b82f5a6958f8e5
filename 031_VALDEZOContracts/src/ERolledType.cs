using System;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Flags enum, so Hot | Cold (3) means both.
    /// </summary>
    [Flags()]
    public enum ERolledType
    {
        /// <summary>
        /// No bit set; the rail factories query with None when both bits are chosen.
        /// </summary>
        None = 0,
        /// <summary>
        /// Hot is the first bit and Cold the second.
        /// </summary>
        Hot  = 1,
        Cold = 1 << 1
    }
}
