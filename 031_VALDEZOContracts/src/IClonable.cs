/*
 * Adds a typed Clone that returns T on top of ICloneable.
 */
using System;

namespace VALDEZO.Contracts
{
    public interface IClonable<T> : ICloneable
    {
        T Clone();
    }
}
