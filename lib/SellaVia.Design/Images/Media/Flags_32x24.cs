/*
 * Holds absolute pack URIs of 32x24 PNG flag images that are embedded as resources in the
 * SellaVia.Design assembly. Each constant is a complete string, usable wherever an absolute Uri is
 * expected. As a const, each value is embedded in every assembly that reads it, so changing a path
 * means rebuilding those assemblies.
 */
namespace SellaVia.Design.Images.Media
{
    /// <summary>
    /// Pack URIs of the 32x24 country flags (languages, design codes).
    /// </summary>
    public static class Flags_32x24
    {
        public const string A = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/A.png";
        public const string AUS = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/AUS.png";
        /// <summary>
        /// These two share a prefix, and the underscore appears in both the constant name and the
        /// file name, so the rule that one mirrors the other still holds.
        /// </summary>
        public const string BE_FR = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/BE_FR.png";
        public const string BE_NL = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/BE_NL.png";
        public const string CN = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/CN.png";
        public const string CSR = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/CSR.png";
        public const string EU = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/EU.png";
        public const string FRA = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/FRA.png";
        public const string GBR = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/GBR.png";
        public const string GER = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/GER.png";
        public const string ITA = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/ITA.png";
        public const string NL = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/NL.png";
        public const string NOR = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/NOR.png";
        public const string PL = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/PL.png";
        public const string SKO = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/SKO.png";
        public const string SWE = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/SWE.png";
        /// <summary>
        /// This is the only mixed-case name in the list, and like the others it matches its file
        /// name exactly.
        /// </summary>
        public const string Swiss = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/Swiss.png";
        public const string USA = "pack://application:,,,/SellaVia.Design;component/Images/Media/Flags_32x24/USA.png";
    }
}
