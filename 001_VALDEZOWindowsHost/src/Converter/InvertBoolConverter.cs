/*
 * Negates a boolean binding value in both directions, so a two-way binding keeps true and false
 * swapped consistently.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VALDEZO.Windows.Host.Converter
{
    [ValueConversion(typeof(bool), typeof(bool))]
    class InvertBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a bool; anything else makes the cast throw.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
