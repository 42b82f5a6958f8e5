/*
 * Gives the menu text for a fixture value; the conversion framework around this method comes from
 * FixtureConverter.
 */
using VALDEZO.ViewModel.Resources;
using System;
using System.Globalization;
using VALDEZO.Windows.Controls;

namespace VALDEZO.Windows.Host.Converter
{
    public class BracketMenuConverter : FixtureConverter
    {
        protected override object ConvertToString(Contracts.EFixture value, object parameter, CultureInfo culture)
        {
            // All three TOS variants share one menu text; FOS and None have their own texts, and
            // any other fixture value gives null.
            switch (value)
            {
                case Contracts.EFixture.TOS:
                case Contracts.EFixture.TOS_Top:
                case Contracts.EFixture.TOS_Bottom:
                    return BracketResource.Menu_TOS;
                case Contracts.EFixture.FOS:
                    return BracketResource.Menu_FOS;
                case Contracts.EFixture.None:
                    return BracketResource.Menu_None;
                default:
                    return null;
            }
        }

    }
}
