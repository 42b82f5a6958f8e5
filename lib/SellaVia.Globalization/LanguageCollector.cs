using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace SellaVia.Globalization
{
    /// <summary>
    /// Collects the languages the program is translated to: its neutral resources language and
    /// every culture folder next to the program that holds satellite resources.
    /// </summary>
    public class LanguageCollector
    {
        /// <summary>Which name of a culture is shown.</summary>
        public enum LanguageNameDisplay
        {
            /// <summary>The English name, e.g. "German (Germany)".</summary>
            EnglishName,

            /// <summary>The name in its own language, e.g. "Deutsch (Deutschland)".</summary>
            NativeDisplayName,
        }

        /// <summary>
        /// Returns the languages sorted by the chosen name; minLength is the length of the longest
        /// name, the width a list needs to show them all.
        /// </summary>
        public CultureInfoDisplayItem[] GetLanguages(LanguageNameDisplay display, out int minLength)
        {
            List<CultureInfo> cultures = new List<CultureInfo>();

            Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            NeutralResourcesLanguageAttribute neutral = program.GetCustomAttribute<NeutralResourcesLanguageAttribute>();
            if (neutral != null && !string.IsNullOrEmpty(neutral.CultureName))
            {
                cultures.Add(CultureInfo.GetCultureInfo(neutral.CultureName));
            }

            foreach (string folder in Directory.GetDirectories(AppContext.BaseDirectory))
            {
                if (Directory.GetFiles(folder, "*.resources.dll").Length == 0)
                {
                    continue;
                }
                try
                {
                    CultureInfo culture = CultureInfo.GetCultureInfo(Path.GetFileName(folder), true);
                    if (!cultures.Contains(culture))
                    {
                        cultures.Add(culture);
                    }
                }
                catch (CultureNotFoundException)
                {
                    // not a culture folder
                }
            }

            CultureInfoDisplayItem[] items = cultures
                .Select(c => new CultureInfoDisplayItem(c, display == LanguageNameDisplay.EnglishName ? c.EnglishName : c.NativeName))
                .OrderBy(i => i.DisplayName, StringComparer.CurrentCulture)
                .ToArray();
            minLength = items.Length == 0 ? 0 : items.Max(i => i.DisplayName.Length);
            return items;
        }

        /// <summary>
        /// Returns the national flag of the culture's country, or null if there is none. No flag
        /// images are shipped with this library, so callers draw their blank placeholder.
        /// </summary>
        public Image GetNationalFlag(CultureInfo cultureInfo)
        {
            return null;
        }
    }
}
