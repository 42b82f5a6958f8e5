using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FentaVan.DataModel
{
    /// <summary>
    /// Defines the <see cref="IElementCollection{T}" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IElementCollection<T> : ICollection<T>, IList, INotifyCollectionChanged
    {
        /// <summary>
        /// The Clear
        /// </summary>
        void Clear();

        /// <summary>
        /// The AddNew
        /// </summary>
        /// <returns>The <see cref="T"/></returns>
        T AddNew();

        /// <summary>
        /// The InsertNew
        /// </summary>
        /// <param name="index">The index<see cref="int"/></param>
        /// <returns>The <see cref="T"/></returns>
        T InsertNew(int index);
    }
}
