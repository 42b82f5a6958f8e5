/*
 * Opens the web request page for an authorisation code in the browser. The command builds the
 * address from CommonData.WebserviceUrl, the SoftReg request key and the user's GUID, and starts
 * it as a process. Any failure is written to the log and shown in a message box.
 */
using SellaVia.WPF.Controlls;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using SellaVia.SoftReg.Auto.Class;
using SellaVia.SoftReg.Auto.Properties;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    using Logging = SellaVia.Logging.Logging;
    internal class RequestviaWebTabViewModel : BaseViewModel
    {
        private Logging _log = Logging.GetInstance();
        GlobalEnvironment _GlobalEnvironment = GlobalEnvironment.GetInstance();

        public RequestviaWebTabViewModel()
        {
            RequestButtonCommand = new DelegateCommand(RequestButtonCommand_Execute);
        }

        /// <summary>
        /// Das Interface der Bibliothek SellaVia.SoftReg
        /// </summary>
        public IHDSoftReg SoftReg { get; set; }
        /// <summary>
        /// Userdaten
        /// </summary>
        public UserData UserData { get; set; }
        #region +++ Data binding properties +++
        public string RequestButton_Description => Resources.RequestViaWebBrowser;
        public DelegateCommand RequestButtonCommand { get; }

        public string Text => Resources.FreeAuthorisationCode;
        #endregion
        #region Command delegate methods
        private void RequestButtonCommand_Execute(object parameter)
        {
            _log.WriteLogEntry("Requesting via webbrowser to " + CommonData.WebserviceUrl, Logging.LogEntryType.Info_);
            try
            {
                //  Online access via browser
                var sPath =
                    CommonData.WebserviceUrl.Replace("/register", string.Empty) +
                    "/request/" + SoftReg.Requestkey +
                    "/guid/" + UserData.GUID;

                Process.Start(sPath);
            }
            catch (System.Exception ex)
            {
                _log.WriteLogEntry("Requesting via webbrowser failed " + ex.Message, Logging.LogEntryType.Exception_);
                MessageDisplay.Show(ex.Message, _GlobalEnvironment.ProgramName + " - Requesting webservice via browser", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
    }
}
