/*
 * Builds the name shown for a rail profile in selection lists: the auto and custom profile view
 * models show their own Name, catalogue profiles get a prefix chosen by profile type, and any
 * other type shows the bare name.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using SellaVia.Measurement;

using VALDEZO.Contracts;
using VALDEZO.ViewModel;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Konvertiert den Namen des Profils für die Anzeige im Auswahldirucklisten
    /// </summary>
    internal sealed class RailProfileNameConverter : IValueConverter
    {
        #region IValueConverter Member

        /// <inheritdoc />
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // The value must implement IRailProfile: other types make the cast throw, and null
            // passes the cast but fails at the ProfileType read below.
            var profile = (IRailProfile)value;

            if ( profile is AutoRailProfileViewModel )
            {
                return ( (AutoRailProfileViewModel)( (IRailProfile)profile ) ).Name;
            }

            if ( profile is CustomRailProfileViewModel )
            {
                return ( (CustomRailProfileViewModel)( (IRailProfile)profile ) ).Name;
            }

            // Catalogue profiles get a prefix by type: a Smooth profile named "40/22" shows "VALDEZO
            // 40/22", a Serrated one "HZA 40/22".
            if ( profile.ProfileType == ERailProfileType.Smooth )
            {
                return string.Format( "{0} {1}", "VALDEZO", profile.Name );
            }

            if ( profile.ProfileType == ERailProfileType.Toothed )
            {
                return string.Format( "{0} {1}", "HZA", profile.Name );
            }

            // Profiles of any other profile type show their name without a prefix.
            return profile.Name;
        }

        /// <inheritdoc />
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Member
    }
}
