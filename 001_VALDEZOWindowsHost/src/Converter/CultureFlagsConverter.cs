/*
 * Converts a culture name to the matching 32x24 flag image for a language menu, and does not
 * convert back.
 */
using SellaVia.Design.Images.Media;
using System;
using System.Globalization;
using System.Windows.Data;

namespace VALDEZO.Windows.Host.Converter
{
    class CultureFlagsConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is compared through ToString, so a CultureInfo or a string both work. A
            // null value throws here.
            switch (value.ToString()) 
            {
                case "de-DE":
                    return Flags_32x24.GER;
                case "de-AT":
                    return Flags_32x24.A;
                case "en-US":
                    return Flags_32x24.USA;
                case "en-GB":
                    return Flags_32x24.GBR;
                case "sv-SE":
                    return Flags_32x24.SWE;
                case "pl-PL":
                    return Flags_32x24.PL;
                case "nl-NL":
                    return Flags_32x24.NL;
                case "nl-BE":
                    return Flags_32x24.BE_NL;
                case "nb-NO":
                    return Flags_32x24.NOR;
                case "fr-BE":
                    return Flags_32x24.BE_FR;
                // The three Swiss cultures, de-CH, fr-CH and it-CH, share one flag, while Belgian
                // Dutch and Belgian French each have their own flag.
                case "de-CH":
                case "fr-CH":
                case "it-CH":
                    return Flags_32x24.Swiss;
                case "fr-FR":
                    return Flags_32x24.FRA;
                case "it-IT":
                    return Flags_32x24.ITA;
                case "cs-CZ":
                    return Flags_32x24.CSR;
                // This case is a language code with no region, so only a value whose ToString is
                // exactly "ko" matches it.
                case "ko":
                    return Flags_32x24.SKO;
                // Any culture not listed, for example "es-ES", gives null, so no flag is shown.
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
