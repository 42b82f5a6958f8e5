/*
 * Chains a collection of value converters into one: Convert passes the value through each
 * converter in collection order, each receiving the previous one's output, and ConvertBack walks
 * the same converters in reverse so a round trip unwinds the chain. The same targetType, parameter
 * and culture go to every step. Converters must be set before use.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

using SellaVia.Measurement;

using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls
{
    [ValueConversion( typeof( object ), typeof( object ) )]
    [ContentProperty( "Converters" )]
    internal class ConverterList : AFreezableValueConverter
    {
        #region creator

        public ConverterList()
        {
        }

        public ValueConverterCollection Converters { get; set; }

        #endregion creator

        public override object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if ( Converters == null )
            {
                // An unset collection is treated as a configuration error rather than passed
                // through; an empty collection instead returns the value unchanged.
                throw new InvalidOperationException();
            }

            return Converters.Aggregate( value, ( current, converter ) => converter.Convert( current, targetType, parameter, culture ) );
        }

        public override object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if ( Converters == null )
            {
                throw new InvalidOperationException();
            }

            for ( var i = Converters.Count - 1; i >= 0; i-- )
            {
                value = Converters[ i ].ConvertBack( value, targetType, parameter, culture );
            }

            return value;
        }
    }
}
