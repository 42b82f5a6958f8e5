using System;
using System.Windows;
using System.Windows.Data;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Base for converters that must be Freezable so they can be held in a FreezableCollection.
    /// </summary>
    abstract class AFreezableValueConverter : Freezable, IValueConverter
    {
        #region Methods
        /// <summary>
        /// Cast to value to another
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public abstract object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

        /// <summary>
        /// Convert value back to source
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public abstract object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

        /// <summary>
        /// Creates our instance
        /// </summary>
        /// <returns></returns>
        /// <summary>
        /// Registers a dependency property of TOwner with its default value and change callback.
        /// </summary>
        protected static DependencyProperty Register<TValue, TOwner>(string name, TValue defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            return DependencyProperty.Register(name, typeof(TValue), typeof(TOwner), new PropertyMetadata(defaultValue, propertyChangedCallback));
        }

        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning calls this. Using the runtime type keeps the clone's subclass
            // rather than this abstract base, but every subclass needs a public parameterless
            // constructor.
            return (Freezable)Activator.CreateInstance(this.GetType());
        }
        #endregion

    }
}
