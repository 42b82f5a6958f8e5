/*
 * Converts a design code name to a 32x24 flag image.
 */
using SellaVia.Design.Images.Media;
using System;
using System.Globalization;
using System.Windows.Data;

namespace VALDEZO.Windows.Host.Converter
{
    class DesignCodeFlagsConverter : IValueConverter 
    {
        Contracts.IDesignCodeService designCodeService;
        public DesignCodeFlagsConverter()
        {
            designCodeService = Services.ApplicationServices.getService<Contracts.IDesignCodeService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value's ToString is compared with the code names, so a null value throws.
            switch (value.ToString())
            {
                // ETAD and EOTA share one flag, and ETAAUS and EOTAAUS share another; each other
                // code has its own flag.
                case "ETAD":
                case "EOTA":
                    return Flags_32x24.EU;
                case "DiBt":
                    return Flags_32x24.GER;
                case "ICC":
                    return Flags_32x24.USA;
                case "ETACN":
                    return Flags_32x24.CN;
                case "ETAAUS":
                case "EOTAAUS":
                    return Flags_32x24.AUS;
                // Any unlisted code gives null, so no flag is shown.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
