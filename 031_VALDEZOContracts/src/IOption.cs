/*
 * A setting read as an object, resettable through SetDefault, with change notification.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IOption : INotifyPropertyChanged
    {
        object Value { get; }

        void SetDefault();
    }
}
