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
        /// Hot is the first bit and Cold the second.
        /// </summary>
        Hot  = 1,
        Cold = 1 << 1
    }
}
