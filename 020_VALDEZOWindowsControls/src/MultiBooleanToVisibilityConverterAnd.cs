/*
 * Shows an element only when every bool among the bound values is true, else collapses it;
 * non-bools are skipped, so no bools means Visible.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace VALDEZO.Windows.Controls
{
    public class MultiBooleanToVisibilityConverterAnd : IMultiValueConverter
    {

        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            return values.OfType<bool>().All( v => v ) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            var values = new object[targetTypes.Length];

            for ( var i = 0; i < values.Length; i++ )
            {
                // Converting back sends true to every source only for Visible, and false for
                // anything else.
                values[i] = Visibility.Visible.Equals( value );
            }

            return values;
        }
    }
}
