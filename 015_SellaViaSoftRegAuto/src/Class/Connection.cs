/*
 * Decides, when it is constructed, whether online registration is possible. A DNS lookup tests for
 * internet access, and the web service is pinged only if that lookup succeeds. Both results are
 * kept in readonly fields exposed by NetWorkStatus and IsOnline, so they describe the moment of
 * construction. The web service address is copied from CommonData.WebserviceUrl at that same
 * moment, so the test and local switches must be set first. The static automatic-registration and
 * message flags are shared by every instance.
 */
using SellaVia.SoftReg.Auto.Properties;
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows;

namespace SellaVia.SoftReg.Auto.Class
{
    using Logging = SellaVia.Logging.Logging;
    public class Connection
    {
        /// <summary>
        /// Only ever assigned true in this class, so once any instance has reached the web service
        /// it stays true for the rest of the process.
        /// </summary>
        private static bool _UseAutomaticRegistration = false;
        private readonly bool _NetworkInternetStatus;
        private readonly bool _IsOnline;
        private static bool _DisplayOnlineMessage = false;
        private readonly string _UrlWebSerice = CommonData.WebserviceUrl;
        private Logging _log = Logging.GetInstance();

        public Connection()
        {
            // Check if is connected: Internet
            _NetworkInternetStatus = Connected();
            _log.WriteLogEntry(string.Format("Network Internet status verified: {0}", _NetworkInternetStatus), Logging.LogEntryType.Info_, "");

            // Check Web-Service
            if (_NetworkInternetStatus == true)
            {
                _IsOnline = CheckWebServiceIsOnline(true);
                _log.WriteLogEntry(string.Format("Ping Web-Service: {0}", _IsOnline), Logging.LogEntryType.Info_, "");
            }

            // When the DNS check failed, no ping is sent and _IsOnline keeps its default of false.
            if (_IsOnline == true)
            {
                _UseAutomaticRegistration = true;
                _log.WriteLogEntry(string.Format("Online registration is possible: {0}", _IsOnline), Logging.LogEntryType.Info_, "");

                // DisplayOnlineMessage must be set before the object is created for this prompt to
                // appear.
                if (DisplayOnlineMessage)
                {
                    DisplayMessage_RequestViaWebservice();
                }
            }
        }

        public static bool isConnected()
        {
            try
            {
                string myHost = System.Net.Dns.GetHostAddresses("www.google.com")[0].ToString();
                if (myHost.Length > 6)
                    return true;
                else return false;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                return false;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        #region public methods

        /// <summary>
        /// Pings the authority of the stored web service URL and returns true only for a Success
        /// reply. An InvalidOperationException returns false silently. Any other error, such as an
        /// unparsable URL or a PingException, shows a message box and also yields false.
        /// </summary>
        public bool CheckWebServiceIsOnline(bool ShowMsg = true)
        {
            bool isWebserviceOnline = false;

            try
            {
                try
                {
                    System.Net.NetworkInformation.PingReply pr = new System.Net.NetworkInformation.Ping().Send(new Uri(_UrlWebSerice).Authority);

                    if (pr.Status.Equals(System.Net.NetworkInformation.IPStatus.Success))
                    {
                        isWebserviceOnline = true;
                    }
                }
                catch (InvalidOperationException)
                {

                    return isWebserviceOnline;
                }
                catch (Exception exc)
                {
                    MessageDisplay.Show(exc.Message.ToString(),
                                        Resources.MsgBox_Caption,
                                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                }
            }
            catch (Exception exc)
            {
                MessageDisplay.Show(exc.Message.ToString(),
                                    Resources.MsgBox_Caption,
                                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
            }

            return isWebserviceOnline;
        }

        #endregion public methods

        #region private methods
        /// <summary>
        /// Yes/No prompt with Yes as the default; answering Yes sets the shared static flag.
        /// </summary>
        private static void DisplayMessage_RequestViaWebservice()
        {
            if (MessageDisplay.Show(String.Format(Resources.PleaseRequestRegistrationViaWebservice,Environment.NewLine),
                                        GetProductName() + " - Software Registrierung",
                                            MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                _UseAutomaticRegistration = true;
            }
        }
        #endregion private methods

        #region public properties
        public static bool DisplayOnlineMessage
        {
            get
            {
                return _DisplayOnlineMessage;
            }
            set
            {
                _DisplayOnlineMessage = value;
            }
        }

        #endregion public properties

        /// <summary>
        /// Supplies the product name for the prompt caption; an assembly without
        /// AssemblyProductAttribute gives an empty string.
        /// </summary>
        private static string GetProductName()
        {
            var attribute = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyProductAttribute>();
            if (attribute == null)
            {
                return string.Empty;
            }
            return attribute.Product;
        }

        private static bool Connected()
        {
            return isConnected();
        }

        #region public properties


        public bool IsOnline
        {
            get
            {
                return _IsOnline;
            }
        }

        public bool NetWorkStatus
        {
            get
            {
                return _NetworkInternetStatus;
            }
        }

        /// <summary>
        /// Make the registration process calling the web service.
        /// </summary>
        public bool UseAutomaticRegistration
        {
            // Reads the static flag, so the value can come from an earlier instance's check.
            get
            {
                return _UseAutomaticRegistration;
            }
        }
        #endregion public properties
    }

}
