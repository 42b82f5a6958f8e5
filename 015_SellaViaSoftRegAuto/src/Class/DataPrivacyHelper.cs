/*
 * Opens the privacy policy. When the web service is reachable, it launches a web page picked from
 * a culture-keyed WebLinkList. Otherwise, or if launching throws, it shows the local
 * DataPrivacyWindow as a modal dialog. The default constructor runs a full Connection check (DNS
 * lookup and ping); the internal constructor reuses a given Connection.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SellaVia.SoftReg.Auto.Class
{
    public class DataPrivacyHelper
    {
        private Connection _Connection;

        public DataPrivacyHelper()
        {
            this._Connection = new Connection();
        }

        internal DataPrivacyHelper(Connection connection)
        {
            this._Connection = connection;
        }

        public void Show()
        {
            // IsOnline reflects the check made when the Connection was constructed, not the
            // current state.
            if (this._Connection.IsOnline)
            {
                string path = HandleDSGVO.GetFilename_WebLinkList();

                WebLinkList links = null;

                // File does not exist
                if (!File.Exists(path))
                {
                    links = this.BuildWebLinkList();
                }
                else
                {
                    links = new WebLinkList();

                    var xmlVersion = new Version(links.ReadFromFile());
                    var appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

                    int res = xmlVersion.CompareTo(appVersion);

                    if (res < 0)// Older
                    {
                        // An older file is rebuilt the same way as a missing one.
                        links.BuildLinkList();
                        links.Build();
                    }
                    else if (res == 0)
                    {
                        links.BuildLinkList();
                    }
                    else // Newer
                    {
                        // A file newer than the running assembly is kept and read again.
                        links.ReadFromFile();
                    }
                }

                this.CallWebSiteForPrivacyPolicy(links);
            }
            else
            {
                this.ShowLocalfrmDataPrivacy();
            }
        }

        private WebLinkList BuildWebLinkList()
        {
            var links = new WebLinkList();

            links.BuildLinkList();
            links.Build();

            return links;
        }

        /// <summary>
        /// Picks a link in three steps: the exact culture name, then the same language for Spanish,
        /// Russian and Chinese only, then a fixed default page. For example, UI culture es-MX with
        /// only es-ES in the list matches in step two, while de-AT with only de-DE falls through to
        /// the default.
        /// </summary>
        private void CallWebSiteForPrivacyPolicy(WebLinkList _list)
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;

            try
            {
                // 1. Look in website culture list for country and language fit
                foreach (var link in _list.ListWebLinks)
                {
                    if (link.CultureName.Equals(culture.Name))
                    {
                        System.Diagnostics.Process.Start(link.Weblink);
                        return;
                    }
                }

                // 2. Any other Spanish, Russian or Chinese culture ?
                foreach (var link in _list.ListWebLinks)
                {
                    if (culture.Name.StartsWith("es") && link.CultureName.StartsWith("es"))
                    {
                        System.Diagnostics.Process.Start(link.Weblink);
                        return;
                    }
                    else if (culture.Name.StartsWith("ru") && link.CultureName.StartsWith("ru"))
                    {
                        System.Diagnostics.Process.Start(link.Weblink);
                        return;
                    }
                    else if (culture.Name.StartsWith("zh") && link.CultureName.StartsWith("zh"))
                    {
                        System.Diagnostics.Process.Start(link.Weblink);
                        return;
                    }
                }

                // 3. Default web site
                System.Diagnostics.Process.Start("http://www.vendor.example/uk/657/company/tc/");
            }
            catch (Exception ex)
            {
                // Any exception, whether from Process.Start or from a link with a null culture
                // name, ends in the local dialog instead.
                ShowLocalfrmDataPrivacy();
            }
        }

        private void ShowLocalfrmDataPrivacy()
        {
            DataPrivacyWindow dataPrivacyWindow = new DataPrivacyWindow();
            dataPrivacyWindow.DataContext = new ViewModels.DataPrivacyViewModel();

            dataPrivacyWindow.ShowDialog();
        }
    }
}
