/*
 * Converts a boolean to a Visibility by comparing it with a boolean given as the converter
 * parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace VALDEZO.Windows.Host.Converter
{
    // A custom converter using a value comparison
    
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a string that bool.Parse accepts, such as "True" or "False";
            // for value false and parameter "False" the result is Visible, and for a mismatch it
            // is Collapsed.
            var target = bool.Parse(parameter as string);
            return (bool)value == target ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
