/*
 * Shows an element when any bool among the bound values is true, else collapses it; non-bools are
 * skipped, so no bools means Collapsed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace VALDEZO.Windows.Controls
{
    internal class MultiBooleanToVisibilityConverterOr : IMultiValueConverter
    {


        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            return values.OfType<bool>().Any( v => v ) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            var values = new object[targetTypes.Length];

            for ( var i = 0; i < values.Length; i++ )
            {
                // Every source gets the same flag back: true for Visible, false otherwise.
                values[i] = Visibility.Visible.Equals( value );
            }

            return values;
        }
    }
}
