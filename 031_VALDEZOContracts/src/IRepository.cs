/*
 * A generic enumerable store with insert, update and delete, a Submit step and a CreateNew factory
 * for T.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IRepository<T> : IEnumerable<T>
    {
        void Insert(T item);
        void Update(T item);
        void Delete(T item);
        void Submit();
        T CreateNew();
    }
}
