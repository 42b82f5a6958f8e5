/*
 * Picks the view for an input page view model by exact runtime type, creating a new
 * TabInputControl or OverviewInputControl on each call; derived types and other values give null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using VALDEZO.ViewModel;

namespace VALDEZO.Windows.Controls
{
    public class InputPageConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // A null value throws here, since GetType is called on it.
            if ( value.GetType() == typeof( TabInputControlViewModel ) )
            {
                return new TabInputControl();
            }

            if ( value.GetType() == typeof( OverviewInputControlViewModel ) )
            {
                return new OverviewInputControl();
            }

            return null;
        }

        /// <inheritdoc />
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException();
        }
    }
}
