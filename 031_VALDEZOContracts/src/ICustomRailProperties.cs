/*
 * Editable rail settings: a base profile name and a get-only Linear measurement property.
 * Implementers raise changing and changed notifications and read and write XML through
 * IDataXMLValues.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ICustomRailProperties: INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        string BaseProfile { get; set; }
        IMeasurementProperty<Linear> hef { get;}
    }
}
