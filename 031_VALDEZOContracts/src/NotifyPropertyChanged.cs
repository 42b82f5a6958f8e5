using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// The event fields are not serialized, so handlers are lost after deserialization and must be
    /// attached again.
    /// </summary>
    [Serializable]
    public abstract class NotifyPropertyChanged : INotifyPropertyChanging, INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public NotifyPropertyChanged()
        {
        }

        #region Methods

        /// <summary>
        /// Fires Changing before the field is written and Changed afterward with the old and new
        /// value; nothing fires when object.Equals reports no change. Without a name, the calling
        /// property's name is used.
        /// </summary>
        protected void ChangeProperty<T>(ref T source, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (!object.Equals(source, newValue))
            {
                firePropertyChanging(propertyName);

                var oldValue = source;
                source = newValue;

                this.firePropertyChanged<T>(propertyName, oldValue, newValue);
            }
        }

        /// <summary>
        /// Moves the given Changing handler from the old value to the new one so that only the
        /// current value is watched; either value may be null.
        /// </summary>
        protected void ChangeProperty<T>(ref T source, T newValue, string propertyName, PropertyChangingEventHandler propertyChangingEventHandler)
            where T : INotifyPropertyChanging
        {
            if (!object.Equals(source, newValue))
            {
                firePropertyChanging(propertyName);

                var oldValue = source;
                if (source != null)
                {
                    source.PropertyChanging -= propertyChangingEventHandler;
                }
                source = newValue;
                if (source != null)
                {
                    source.PropertyChanging += propertyChangingEventHandler;
                }

                this.firePropertyChanged<T>(propertyName, oldValue, newValue);
            }
        }

        /// <summary>
        /// The same as above for Changed handlers; it must be the same delegate each time, or
        /// removing it from the old value has no effect.
        /// </summary>
        protected void ChangeProperty<T>(ref T source, T newValue, string propertyName, PropertyChangedEventHandler propertyChangedEventHandler)
            where T : INotifyPropertyChanged
        {
            if (!object.Equals(source, newValue))
            {
                firePropertyChanging(propertyName);

                var oldValue = source;
                if (source != null)
                {
                    source.PropertyChanged -= propertyChangedEventHandler;
                }
                source = newValue;
                if (source != null)
                {
                    source.PropertyChanged += propertyChangedEventHandler;
                }

                this.firePropertyChanged<T>(propertyName, oldValue, newValue);
            }
        }

        /// <summary>
        /// Both handlers move together, so the old value keeps no subscription after the swap.
        /// </summary>
        protected void ChangeProperty<T>(ref T source, T newValue, string propertyName, PropertyChangingEventHandler propertyChangingEventHandler, PropertyChangedEventHandler propertyChangedEventHandler)
            where T : INotifyPropertyChanged, INotifyPropertyChanging
        {
            if (!object.Equals(source, newValue))
            {
                firePropertyChanging(propertyName);

                var oldValue = source;
                if (source != null)
                {
                    source.PropertyChanging -= propertyChangingEventHandler;
                    source.PropertyChanged -= propertyChangedEventHandler;
                }
                source = newValue;
                if (source != null)
                {
                    source.PropertyChanging += propertyChangingEventHandler;
                    source.PropertyChanged += propertyChangedEventHandler;
                }

                this.firePropertyChanged<T>(propertyName, oldValue, newValue);
            }
        }

        protected virtual void firePropertyChanging(string propertyName)
        {
            firePropertyChanging(new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void firePropertyChanging(PropertyChangingEventArgs args)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, args);
            }
        }

        /// <summary>
        /// Benutzen Sie diese Methode nur, wenn das <see cref="PropertyChangedEventArgs"/> vom Typ
        /// <see cref="PropertyChangedEventArgs{T}"/> sein soll. Ansonsten nehmen sie bitte
        /// einen der anderen Overrides.
        /// </summary>
        protected void firePropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// Feuert <see cref="PropertyChanged"/> mit einer neuen <see cref="PropertyChangedEventArgs{T}"/> Instanz
        /// als Parameter.
        /// </summary>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            firePropertyChanged(new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }

        /// <summary>
        /// Feuert <see cref="PropertyChanged"/> mit <paramref name="args"/> als Parameter.
        /// Wichtig wäre es, das <see cref="PropertyChangedEventArgs.PropertyName"/> gleich der
        /// entsprechenden Eigenschaft des Objekts ist.
        /// Das erreicht man am einfachsten, in dem man das <paramref name="propertyName"/> noch
        /// einmal mitgibt. Das wird dann in der Funktion gesetzt.
        /// </summary>
        protected virtual void firePropertyChanged(string propertyName, PropertyChangedEventArgs args)
        {
            // Plain args are rebuilt under the given name, so they lose nothing because they carry
            // no values.
            if (!args.GetType().IsGenericType)
            {
                firePropertyChanged(new PropertyChangedEventArgs(propertyName));
                return;
            }

            // Calls Clone(string) by reflection to keep the old and new value under the new name;
            // each generic args type must offer that method or the Invoke call throws.
            var newArgs = (PropertyChangedEventArgs)args.GetType()
                                                        .GetMethod("Clone", new Type[] { typeof(string) })
                                                        .Invoke(args, new object[] { propertyName });

            firePropertyChanged(newArgs);
        }

        #endregion Methods
    }
}
