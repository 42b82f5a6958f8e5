/*
 * Keeps process-wide settings and helpers for the registration tool. The static IsTest and IsLocal
 * switches decide which of three web service addresses WebserviceUrl returns, so they have to be
 * set before that property is read; Connection reads it once, when it is constructed. Alongside
 * these sit MD5 hashing for strings and files, a shortened operating-system description used in
 * request e-mails, new upper-case user IDs, the help file path and the message box caption.
 */
using SellaVia.SoftReg.Auto.Properties;
using System;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace SellaVia.SoftReg.Auto.Class
{
    using Logging = SellaVia.Logging.Logging;
    public class CommonData
    {
        #region definition region

        #region web absolute URLs
        private static readonly string _MessageBoxCaption = "Dalnono autom. software registration";
        private static string _WebserviceUrl = "https://registration.example/register";
        private static string _WebServiceUrl_Test = "http://test.registration.example/register";
        private static string _WebServiceUrl_localhost = "http://registration.localhost:8888/register";
        private static string _PackageNameForInstallation = "ORSO-V";

        
        #endregion web absolute URLs

        /// <summary>
        /// Instance cache only; the Culture getter overwrites it with the thread's current UI
        /// culture on every read.
        /// </summary>
        private CultureInfo _Culture;
        private static bool _isTest;
        private static bool _isLocal;


        public static string RegCode;

        public static string RegGeneralKey;


        #endregion definition region

        /// <summary>
        /// Builds the path from the folder of the executing assembly: an assembly in C:\App gives
        /// C:\App\Help\Registration_DE.chm.
        /// </summary>
        public static string HelpNamespace_Registration
        {
            get
            {
                string filename = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName + "\\Help\\";

                if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de"))
                {
                    filename += "Registration_DE" + ".chm";
                }
                else
                {
                    filename += "Registration_DE" + ".chm";
                }

                return filename;
            }
        }


        #region public methods

        /// <summary>
        /// Null or empty input gives an empty string. The bytes come from Encoding.Default, the
        /// system ANSI code page on .NET Framework, so non-ASCII text can hash differently on
        /// machines with other code pages. The 16-byte hash is returned as hyphen-separated hex
        /// pairs, 47 characters in all (32 hex digits plus 15 hyphens).
        /// </summary>
        public static string GetMD5Hash(string _Text)
        {
            if (string.IsNullOrEmpty(_Text))
            {
                return string.Empty;
            }

            byte[] computeHash = new MD5CryptoServiceProvider()
                .ComputeHash(Encoding.Default.GetBytes(_Text));

            return BitConverter.ToString(computeHash);
        }

        /// <summary>
        /// Returns the hash as 32 hex digits without hyphens, unlike GetMD5Hash. The file is opened
        /// read-only while other readers stay allowed. A missing file, denied access or any other
        /// exception gives an empty string.
        /// </summary>
        public static string MD5FileHash(string _FileName)
        {
            MD5CryptoServiceProvider res = new MD5CryptoServiceProvider();

            try
            {
                FileStream fs = new FileStream(_FileName, FileMode.Open, FileAccess.Read, FileShare.Read, 8192);
                res.ComputeHash(fs);
                fs.Close();

                return BitConverter.ToString(res.Hash).Replace("-", "");
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        #endregion public methods


        #region properties

        public static bool IsTest
        {
            get { return _isTest; }

            set { _isTest = value; }
        }

        public static bool IsLocal
        {
            get { return _isLocal; }

            set { _isLocal = value; }
        }

        public static string MessageBoxCaption
        {
            get { return _MessageBoxCaption; }
        }

        public static string PackageNameForInstallation
        {
            get { return _PackageNameForInstallation; }
        }

        /// <summary>
        /// When IsTest is false the production address is returned, whatever IsLocal holds. When
        /// IsTest is true, the localhost address is returned if IsLocal is also true, and the test
        /// address otherwise. Every read writes an info entry to the log.
        /// </summary>
        public static string WebserviceUrl
        {
            get
            {
                Logging _log = Logging.GetInstance();
                if (IsTest == false)
                {
                    _log.WriteLogEntry("Assign webservice address to " + _WebserviceUrl, Logging.LogEntryType.Info_, "");

                    return _WebserviceUrl;
                }
                else
                {
                    if (IsLocal)
                    {
                        _log.WriteLogEntry("Get webservice address for test " + _WebServiceUrl_localhost, Logging.LogEntryType.Info_, "");

                        return _WebServiceUrl_localhost;
                    }

                    _log.WriteLogEntry("Get webservice address for test " + _WebServiceUrl_Test, Logging.LogEntryType.Info_, "");

                    return _WebServiceUrl_Test;
                }
            }
        }

        public CultureInfo Culture
        {
            get
            {
                _Culture = Thread.CurrentThread.CurrentUICulture;

                return _Culture;
            }
        }

        /// <summary>
        /// Combines the OS name from OSVersionInfo with Environment.Version, the version of the
        /// running common language runtime, and shortens the result in the finally block. For
        /// example, "Microsoft Windows 7 Professional Service Pack 1 - X" becomes "Win 7
        /// Professional SP 1 - X". If anything throws, an error box is shown and the result is a
        /// single space rather than an empty string.
        /// </summary>
        public static string OperatingSystem()
        {
            string OSVersion = string.Empty;

            OSVersionInfo operatingsystem;

            string s_osVersion = string.Empty;
            try
            {
                operatingsystem = new OSVersionInfo();

                if (operatingsystem.System_Version.StartsWith("6.3") | operatingsystem.System_Version.StartsWith("10."))
                {
                    OSVersion = operatingsystem.WindowsOS + " - " + Environment.Version.ToString();
                }
                // All other OS
                else
                {
                    OSVersion = operatingsystem.WindowsOS + " - " + Environment.Version.ToString();
                }

                operatingsystem.Dispose();
            }
            catch (Exception exc)
            {
                MessageDisplay.Show(Environment.NewLine + exc.Message + Environment.NewLine,
                  String.Format("{0} - {1}", Resources.MsgBox_Caption, exc.GetType()),
                      MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
            }
            finally
            {
                // Replace Microsoft strings
                if (!string.IsNullOrEmpty(OSVersion))
                {
                    OSVersion = OSVersion.Replace("Microsoft", "").Trim();
                    OSVersion = OSVersion.Replace("Windows", "Win").Trim();
                    s_osVersion = OSVersion.Replace("Service Pack", "SP").Trim();
                }
                else
                {
                    s_osVersion = " ";
                }
            }

            return s_osVersion;
        }

        /// <summary>
        /// Logs the request, then returns a fresh GUID in its default hyphenated form, upper-cased,
        /// 36 characters in the pattern XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX.
        /// </summary>
        public static string Generate_GUID(Logging _log)
        {
            _log.WriteLogEntry("Generate new User-ID", Logging.LogEntryType.Info_, "");

            return Convert.ToString(Guid.NewGuid()).ToUpper();
        }

        #endregion properties

        #region public enums

        public enum Gender
        {
            male,
            female,
            none
        };

        #endregion public enums
    }
}
