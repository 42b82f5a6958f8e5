/*
 * A list whose items and the list itself raise change notifications and serialize through
 * IDataXMLValues; AddRange and RemoveRange handle whole batches.
 */
using SellaVia.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface INotifyPropertyChangedList<T> : IList<T>,
        INotifyPropertyChanging,
        INotifyPropertyChanged,
        IDataXMLValues
        where T : class, INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        void AddRange(IEnumerable<T> items);
        void RemoveRange(IEnumerable<T> items);
    }
}
