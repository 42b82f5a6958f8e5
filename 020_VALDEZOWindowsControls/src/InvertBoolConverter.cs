/*
 * Negates a bool in both directions, so a flag can drive a property with the opposite meaning.
 */
using System;
using System.Windows.Data;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Inverts the bool value for evaluation
    /// </summary>
    [ValueConversion( typeof( bool ), typeof( bool ) )]
    internal class InvertBoolConverter : IValueConverter
    {
        public InvertBoolConverter()
        {
        }

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // The unboxing cast throws for null or non-bool values, such as an unset source.
            return !( (bool)value );
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return !( (bool)value );
        }
    }
}
