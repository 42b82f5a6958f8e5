/*
 * Returns the names of installed printers that match at least one entry of SUPPORTEDPRINTERS,
 * keeping the order the system reports them in.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;

namespace VALDEZO.Printing.Pdf.Windows.Providers
{
    internal static class PrinterListProvider
    {
        public static List<string> GetInstalledPrinters()
        {
            return PrinterSettings.InstalledPrinters
                .Cast<String>()
                .Where(printer => SUPPORTEDPRINTERS
                    .Any(supportPattern => Regex.IsMatch(printer, supportPattern, RegexOptions.Singleline | RegexOptions.IgnoreCase))
                )
                .ToList();
        }

        /// <summary>
        /// Each entry is a case-insensitive regular expression matched anywhere in the name, so
        /// "PDF" keeps a printer called "Office pdf writer".
        /// </summary>
        private static readonly String[] SUPPORTEDPRINTERS ={ "PDF" };
    }
}
