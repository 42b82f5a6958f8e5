/*
 * Supplies one process-wide PageSettings for printing. It is built lazily from the printer's
 * defaults plus margins and a paper name kept in the "Margins" settings section, and the user can
 * edit it with the WinForms page setup dialog. Both static entry points go through the Instance
 * singleton and reach GetPageSettings first, so the cached settings exist before the dialog
 * converts them. Between calls the margins are in millimetres. ShowPageSetupDialog scales them to
 * the dialog's hundredths of an inch and back, and on OK writes them and the paper name to the
 * keys GetPageSettings reads.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Globalization;
using SellaVia;
using VALDEZO.Services;
using VALDEZO.Contracts;

namespace VALDEZO.Printing
{
    /// <summary>
    /// Helper class for printing purposes (defines the Printing parameters).
    /// </summary>
    
    internal class PageSettingsHelper
    {
        /// <summary>
        /// The single shared instance. It is volatile so the unlocked null check in Instance sees a
        /// fully built object that another thread published.
        /// </summary>
        private static volatile PageSettingsHelper m_singleton = null;
        private static object m_lock = new object();
        /// <summary>
        /// This mutex is unnamed, so it only serialises threads inside this process. Instance holds
        /// it around the whole lazy creation.
        /// </summary>
        private static Mutex m_mutex = new Mutex();
        /// <summary>
        /// Cached settings, null until the first GetPageSettings call. After that the dialog reuses
        /// and edits this object in place, and the stored settings are not read again.
        /// </summary>
        PageSettings locPageSettings;

        public PageSettingsHelper()
        {
        }


        protected static PageSettingsHelper Instance
        {
            get
            {
                // Creation runs with both the mutex and m_lock held and rechecks null inside, so
                // m_singleton is assigned at most once even when several threads call in together.
                m_mutex.WaitOne();
                try
                {
                    if(m_singleton == null)
                    {
                        lock (m_lock)
                        {
                            if (m_singleton == null)
                            {
                                m_singleton = new PageSettingsHelper();
                            }
                        }
                    }
                }
                finally
                {
                    // The mutex is released in finally so an exception in the constructor cannot
                    // leave later callers blocked on WaitOne.
                    m_mutex.ReleaseMutex();
                }
                return m_singleton;

            }

        }
        /// <summary>
        /// Each read returns the same cached object, so a caller that changes it also changes what
        /// later reads return.
        /// </summary>
        public static PageSettings pageSettings
        {
            get {
                return Instance.GetPageSettings();
            }
        }

        /// <summary>
        /// Reads the page settings first if pageSettings has never been read.
        /// </summary>
        public static void ShowDialog()
        {
            Instance.ShowPageSetupDialog();

        }

        PageSettings GetPageSettings()
        {
            // Only the first call reads the printer and the settings. Later calls return the cache
            // untouched.
            if (locPageSettings == null)
            {

                var pd = new System.Drawing.Printing.PrintDocument();
                // The alternative printer is chosen before DefaultPageSettings is read, so the
                // defaults and the paper sizes searched below come from that printer.
                SetAlternativeDefaultPrinter(pd);
                locPageSettings = pd.DefaultPageSettings;

                // Margins are kept in millimetres, the unit ShowPageSetupDialog converts from. The
                // printer's own margins are always replaced, by the fallback numbers when no
                // setting is stored.
                locPageSettings.Margins.Left = SellaVia.Setting.GetValue<int>("Margins", "Left", 25);
                locPageSettings.Margins.Right = SellaVia.Setting.GetValue<int>("Margins", "Right", 10);
                locPageSettings.Margins.Top = SellaVia.Setting.GetValue<int>("Margins", "Top", 10);
                locPageSettings.Margins.Bottom = SellaVia.Setting.GetValue<int>("Margins", "Bottom", 20);

                String paperSize = SellaVia.Setting.GetValue<String>("Margins", "PaperSize", String.Empty);

                // An empty stored name keeps the printer's default paper size.
                if (paperSize.Length > 0)
                {
                    foreach (PaperSize size in pd.PrinterSettings.PaperSizes)
                    {
                        // Matching is exact and case-sensitive on PaperName. If no installed size
                        // matches, the default paper size stays.
                        if (size.PaperName.Equals(paperSize))
                        {
                            pd.DefaultPageSettings.PaperSize = size;
                            break;
                        }
                    }

                }

            }

            return locPageSettings;
        }
        /// <summary>
        /// The document's printer changes only when the option service is registered and names a
        /// printer found verbatim among the installed printers. A configured name that is not
        /// installed is ignored.
        /// </summary>
        private void SetAlternativeDefaultPrinter(PrintDocument printDocument)
        {
            var optionService = ApplicationServices.getService<IOptionService>();
            if (optionService != null && optionService.AlternativeDefaultPrinter != null && !String.IsNullOrEmpty(optionService.AlternativeDefaultPrinter.Value))
            {
                foreach (string printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    if (printerName == optionService.AlternativeDefaultPrinter.Value)
                    {
                        printDocument.PrinterSettings.PrinterName = printerName;
                        break;
                    }
                }
            }
        }


        void ShowPageSetupDialog()
        {
            var pageSetupDialog = new PageSetupDialog();
            // The margins are cloned before any scaling so that Cancel can put back the exact
            // millimetre values.
            var oldMargins = (Margins)GetPageSettings().Margins.Clone();

            locPageSettings.Margins.Left *= 10; // Must be with 10 multiplied, because PageSetupDialog interpret
            locPageSettings.Margins.Right *= 10; // the values in hundredth inches.
            locPageSettings.Margins.Top *= 10;
            locPageSettings.Margins.Bottom *= 10;
            // A fresh document with the same printer choice carries locPageSettings into the
            // dialog. The dialog edits that object, which is why the results are read back from
            // locPageSettings afterwards.
            var pd = new System.Drawing.Printing.PrintDocument();
            SetAlternativeDefaultPrinter(pd);
            pd.DefaultPageSettings = locPageSettings;
            pageSetupDialog.Document = pd;
            pageSetupDialog.AllowOrientation = false;

            // Non-metric regions get hundredths of an inch. For example, 25 mm becomes 250, then
            // 250 / 2.54 = 98.4, which is stored as 98.
            if (!new RegionInfo(Thread.CurrentThread.CurrentCulture.Name).IsMetric)
            {
                locPageSettings.Margins.Left = Convert.ToInt32(locPageSettings.Margins.Left / 2.54);
                locPageSettings.Margins.Right = Convert.ToInt32(locPageSettings.Margins.Right / 2.54);
                locPageSettings.Margins.Top = Convert.ToInt32(locPageSettings.Margins.Top / 2.54);
                locPageSettings.Margins.Bottom = Convert.ToInt32(locPageSettings.Margins.Bottom / 2.54);
            }

            if (pageSetupDialog.ShowDialog() == DialogResult.OK)  // Only if the user has clicked to OK
            {
                // Converts the dialog's result back to millimetres. An unchanged 98 gives 98 *
                // 0.254 = 24.9, rounded to 25.
                locPageSettings.Margins.Left = (int)System.Math.Round(locPageSettings.Margins.Left * 0.254);
                locPageSettings.Margins.Right = (int)System.Math.Round(locPageSettings.Margins.Right * 0.254);
                locPageSettings.Margins.Top = (int)System.Math.Round(locPageSettings.Margins.Top * 0.254);
                locPageSettings.Margins.Bottom = (int)System.Math.Round(locPageSettings.Margins.Bottom * 0.254);

                // Settings are persisted only here, after the margins are back in millimetres.
                SetSettings();

            }
            else // User has clicked to Cancel, so return the old Values
            {

                // The millimetres from before the conversions are restored, so 25 stays 25 in
                // metric and non-metric regions alike.
                locPageSettings.Margins.Left = oldMargins.Left;
                locPageSettings.Margins.Right = oldMargins.Right;
                locPageSettings.Margins.Top = oldMargins.Top;
                locPageSettings.Margins.Bottom = oldMargins.Bottom;

            }
        }

        /// <summary>
        /// Writes the margins as integer strings under the keys GetPageSettings reads, so a later
        /// process start picks them up. The running process keeps using locPageSettings.
        /// </summary>
        private void SetSettings()
        {

            Setting.SetValue("Margins", "Left", locPageSettings.Margins.Left.ToString());
            Setting.SetValue("Margins", "Right", locPageSettings.Margins.Right.ToString());
            Setting.SetValue("Margins", "Top", locPageSettings.Margins.Top.ToString());
            Setting.SetValue("Margins", "Bottom", locPageSettings.Margins.Bottom.ToString());

            // GetPageSettings later matches this name against the printer's paper sizes.
            Setting.SetValue("Margins", "PaperSize", locPageSettings.PaperSize.PaperName);

        }
    }
}
