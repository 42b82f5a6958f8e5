/*
 * Turns an EFixture value into either an image pack URI or a localized label, choosing by the
 * binding's target type: ImageSource-compatible targets get the URI, string targets get the text,
 * and anything else gets null. The multi-value form looks for exactly one EFixture among the bound
 * values and, if exactly one CultureInfo is also present, uses it in place of the binding culture
 * before taking the same route. Both ConvertBack methods throw, so bindings must be one-way. The
 * two protected virtual helpers are where subclasses change the mapping.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.Windows.Controls
{
    public class FixtureConverter : IValueConverter, IMultiValueConverter
    {
        /// <inheritdoc />
        public virtual object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if ( value is EFixture )
            {
                // A target of type object matches neither this check nor the string check and gets
                // null.
                if ( typeof( ImageSource ).IsAssignableFrom( targetType ) )
                {
                    return ConvertToImageSource( (EFixture)value, parameter, culture );
                }

                if ( typeof( string ).IsAssignableFrom( targetType ) )
                {
                    return ConvertToString( (EFixture)value, parameter, culture );
                }
            }

            return null;
        }

        /// <inheritdoc />
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public virtual object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            // Zero or several EFixture values, for example while one of the bindings is still
            // unset, give null; with exactly one, Single cannot throw.
            if ( values.OfType<EFixture>().Count() == 1 )
            {
                var value = values.OfType<EFixture>().Single();

                if ( values.OfType<CultureInfo>().Count() == 1 )
                {
                    culture = values.OfType<CultureInfo>().Single();
                }

                if ( typeof( ImageSource ).IsAssignableFrom( targetType ) )
                {
                    return ConvertToImageSource( value, parameter, culture );
                }

                if ( typeof( string ).IsAssignableFrom( targetType ) )
                {
                    return ConvertToString( value, parameter, culture );
                }
            }

            return null;
        }

        /// <inheritdoc />
        public object[] ConvertBack( object value, System.Type[] targetTypes, object parameter, CultureInfo culture )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the URI as a string rather than a loaded ImageSource; None has its own image
        /// even though ConvertToString has no text for it.
        /// </summary>
        protected virtual object ConvertToImageSource( EFixture value, object parameter, CultureInfo culture )
        {
            switch ( value )
            {
                case EFixture.None:
                    return @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/NOS.png";

                case EFixture.TOS_Top:
                    return @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/TOS_Top.png";

                case EFixture.TOS_Bottom:
                    return @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/TOS_Bottom.png";

                case EFixture.TOS:
                    return @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/TOS.png";

                case EFixture.FOS:
                    return @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/FOS.png";

                default:
                    return null;
            }
        }

        protected virtual object ConvertToString( EFixture value, object parameter, CultureInfo culture )
        {
            switch ( value )
            {
                case EFixture.TOS_Top:
                    return BracketResource.TOS_TOP;

                case EFixture.TOS_Bottom:
                    return BracketResource.TOS_BOT;

                case EFixture.TOS:
                    return BracketResource.TOS;

                case EFixture.FOS:
                    return BracketResource.FOS;

                default:
                    // None and any unlisted value fall through to null, so they show no label.
                    return null;
            }
        }
    }
}
