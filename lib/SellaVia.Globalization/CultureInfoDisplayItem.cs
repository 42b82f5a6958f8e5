using System.Globalization;

namespace SellaVia.Globalization
{
    /// <summary>
    /// A culture with the name shown for it in a language list.
    /// </summary>
    public class CultureInfoDisplayItem
    {
        public CultureInfoDisplayItem(CultureInfo cultureInfo, string displayName)
        {
            CultureInfo = cultureInfo;
            DisplayName = displayName;
        }

        /// <summary>The culture.</summary>
        public CultureInfo CultureInfo { get; private set; }

        /// <summary>The name shown.</summary>
        public string DisplayName { get; private set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
