/*
 * Indexes concretes by name, answering lookups by name or by position over the same dictionary.
 */
namespace VALDEZO.Project
{
    using System.Collections;
    using System.Collections.Generic;

    using VALDEZO.Contracts;

    internal class ReadOnlyConcreteCollection : IReadOnlyConcreteCollection
    {
        public ReadOnlyConcreteCollection(IEnumerable<IConcrete> concretes)
        {
            this.Values = new Dictionary<string, IConcrete>();
            foreach (var concrete in concretes)
            {
                // Dictionary.Add throws on a duplicate or null name, so every name in the source
                // must be distinct.
                this.Values.Add(concrete.Name, concrete);
            }
        }

        public int Count => this.Values.Count;

        /// <summary>
        /// Each call copies all values into a new list before indexing, and an index outside 0 to
        /// Count - 1 throws.
        /// </summary>
        public IConcrete this[int index] => new List<IConcrete>(this.Values.Values)[index];
        public IConcrete this[string name]
        {
            get
            {
                IConcrete value = null;
                // An unknown name gives null instead of throwing.
                this.Values.TryGetValue(name, out value);
                return value;
            }
        }

        private Dictionary<string, IConcrete> Values { get; set; }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Values.Values.GetEnumerator();
        }

        public IEnumerator<IConcrete> GetEnumerator()
        {
            return this.Values.Values.GetEnumerator();
        }
    }
}
