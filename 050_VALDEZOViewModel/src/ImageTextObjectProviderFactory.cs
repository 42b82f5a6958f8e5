/*
 * Builds image/text providers. The generic overload uses the object's ToString as text, while the
 * design-code overload maps the code's ID to a display name and builds an image pack URI from the
 * code's country code.
 */
using System;
using SellaVia.WPF.Controlls.Class;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
    public static class ImageTextObjectProviderFactory
    {
        internal static ImageTextObjectProvider<T> create<T>(T obj, string imageSource)
        {
            // A null obj throws at ToString.
            return new ImageTextObjectProvider<T>(obj.ToString(), imageSource, obj);
        }

        internal static ImageTextObjectProvider<IDesignCode> create(IDesignCode obj)
        {
           return new ImageTextObjectProvider<IDesignCode>(getDesignCodeString(obj), getDesignCodeImageSource(obj), obj);
        }

        /// <summary>
        /// A null code gives an empty string; IDs not listed fall back to code.ToString(). Some
        /// names are fixed strings and others come from localised resources.
        /// </summary>
        public static string getDesignCodeString(IDesignCode code)
        {
            if (code != null)
            {
                switch (code.ID)
                {
                    case EDesignCode.ETAD: return "CEN/TS 1992-4";
                    case EDesignCode.DiBt: return Resources.GeneralResource.DiBt;
                    case EDesignCode.ICC: return Resources.GeneralResource.ICC;
                    case EDesignCode.ETACN: return Resources.GeneralResource.ETACN;
                    case EDesignCode.EOTA: return "EN 1992-4";
                    case EDesignCode.EOTAAUS: return "AS 5216";
                    case EDesignCode.ETAAUS: return "CEN/TS 1992-4 AUS";
                    default: return code.ToString();
                }
            }
            else
            {
                return String.Empty;
            }
        }

        private static string getDesignCodeImageSource(IDesignCode code)
        {
            // The pack URI points into the VALDEZO.Windows.Commands assembly; a CountryCode whose
            // ToString is "DE" gives ".../DesignCodes/DE.bmp". Unlike getDesignCodeString, a null
            // code throws here.
            return "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/DesignCodes/" + code.CountryCode.ToString() + ".bmp";
        }
    }
}
