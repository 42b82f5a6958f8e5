/*
 * PropertyChanged arguments that also carry the old and new values; NotifyPropertyChanged finds
 * Clone(string) by reflection to raise the same values again under another property name.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public class PropertyChangedEventArgs<T> : PropertyChangedEventArgs, System.ICloneable
    {
        public PropertyChangedEventArgs(string propertyName, T oldValue, T newValue)
            : base(propertyName)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public T OldValue { get; private set; }

        public T NewValue { get; private set; }

        /// <summary>
        /// The ICloneable copy keeps the original property name.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return new PropertyChangedEventArgs<T>(PropertyName, OldValue, NewValue);
        }

        public PropertyChangedEventArgs Clone(string propertyName)
        {
            return new PropertyChangedEventArgs<T>(propertyName, OldValue, NewValue);
        }
    }
}
