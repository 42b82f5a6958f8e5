/*
 * An enumerable collection of concretes with lookup by name or by index and a Count. No member
 * adds or removes entries.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IReadOnlyConcreteCollection : IEnumerable<IConcrete>
    {
        IConcrete this[string name] { get; }
        IConcrete this[int index] { get; }
        int Count { get; }
    }
}
