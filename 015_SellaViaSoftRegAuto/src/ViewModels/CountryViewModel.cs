/*
 * Wraps one ISO3166 country record for display, exposing its two-letter code and a name chosen by
 * the current thread's UI culture.
 */
using System.Threading;
using SellaVia.SoftReg.Auto.Class;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    public class CountryViewModel
    {
        public CountryViewModel(ISO3166 countryData)
        {
            CountryData = countryData;
        }
        private ISO3166 CountryData { get; }
        public string TwoLetterCode => CountryData.TwoLetterCode;
        public string DisplayName
        {
            get
            {
                // Checked on every read, by culture name prefix: "de-CH" gives the German name,
                // "fr-FR" the French, and anything else, such as "en-US", the English.
                if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de"))
                {
                    return CountryData.Country_DE;
                }
                if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("fr"))
                {
                    return CountryData.Country_FR;
                }
                return CountryData.Country_EN;
            }
        }
    }
}
