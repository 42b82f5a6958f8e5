/*
 * Fire protection settings: a resistance enum and an exposure enum. The typed Equals overload is
 * chosen over object.Equals whenever the argument's static type is IFireProtection.
 */
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IFireProtection : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        EFireResistance FireResistance { get; set; }
        EFireExposure FireExposure { get; set; }
        bool Equals(IFireProtection obj);
    }
}
