/*
 * Holds the Rail and Bolts results as strings, with change notification, XML value support and a
 * Clear method.
 */
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IResults : INotifyPropertyChanged, IDataXMLValues
    {
        string Rail { get; set; }
        string Bolts { get; set; }
        void Clear();
    }
}
