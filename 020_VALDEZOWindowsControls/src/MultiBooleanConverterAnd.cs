/*
 * Combines several bindings with logical AND: true only if every bool among the values is true;
 * non-bool values are skipped, so with none the result is true.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace VALDEZO.Windows.Controls
{
    public class MultiBooleanConverterAnd : IMultiValueConverter
    {

        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            return values.OfType<bool>().All( v => v );
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
}
