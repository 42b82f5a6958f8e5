/*
 * Converts a design code name to display text.
 */
using VALDEZO.ViewModel.Resources;
using System;
using System.Globalization;
using System.Windows.Data;

namespace VALDEZO.Windows.Host.Converter
{
    class DesignCodeTextConverter : IValueConverter 
    {
        Contracts.IDesignCodeService designCodeService;
        public DesignCodeTextConverter()
        {
            designCodeService = Services.ApplicationServices.getService<Contracts.IDesignCodeService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value's ToString is compared with the code names, so a null value throws.
            switch (value.ToString())
            {
                // ETAD, EOTA, EOTAAUS and ETAAUS map to fixed strings, while DiBt, ICC and ETACN
                // come from GeneralResource and follow the current language.
                case "ETAD":
                    return "CEN/TS 1992-4";
                case "DiBt":
                    return GeneralResource.DiBt;
                case "ICC":
                    return GeneralResource.ICC;
                case "ETACN":
                    return GeneralResource.ETACN;
                case "EOTA":
                    return "EN 1992-4";
                case "EOTAAUS":
                    return "AS 5216";
                case "ETAAUS":
                    return "CEN/TS 1992-4 AUS";
                // Unlisted codes give null.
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
