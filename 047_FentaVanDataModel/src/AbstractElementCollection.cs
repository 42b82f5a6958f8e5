using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace FentaVan.DataModel
{
    /// <summary>
    /// Defines the <see cref="AbstractElementCollection{T}" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class AbstractElementCollection<T> : ObservableCollection<T>, IElementCollection<T>
    {
        /// <summary>
        /// The AddNew
        /// </summary>
        /// <returns>The <see cref="T"/></returns>
        public abstract T AddNew();

        /// <summary>
        /// The InsertNew
        /// </summary>
        /// <param name="index">The index<see cref="int"/></param>
        /// <returns>The <see cref="T"/></returns>
        public abstract T InsertNew(int index);
    }
}
