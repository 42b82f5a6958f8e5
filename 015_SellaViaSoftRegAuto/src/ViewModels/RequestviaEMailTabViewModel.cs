/*
 * Handles the tab for requesting an authorisation code by e-mail or offline. OffineChecked
 * switches the button caption and hides the e-mail icon by raising notifications for both derived
 * properties. The request command either asks the user to confirm the e-mail route or logs an
 * offline request. It then hands the user data, SoftReg, program name, online status flag,
 * detected e-mail client result and offline flag to EmailHandling. Exceptions from these steps are
 * logged by type and shown in a message box.
 */
using SellaVia.WPF.Controlls;
using System.Windows;
using System.Windows.Controls;
using SellaVia.SoftReg.Auto.Class;
using SellaVia.SoftReg.Auto.Properties;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    using Logging = SellaVia.Logging.Logging;
    internal class RequestviaEMailTabViewModel : BaseViewModel
    {
        private Logging _log = Logging.GetInstance();
        GlobalEnvironment _GlobalEnvironment = GlobalEnvironment.GetInstance();

        public RequestviaEMailTabViewModel()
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
        public UserDataEx UserDataEx { get; set; }
        #region +++ Data binding properties +++
        public string OfflineCheckBox_Description => Resources.IWantToRegisterOffline;

        public string RequestButton_Description
        {
            get
            {
                if (!OffineChecked)
                    return Resources.RequestViaEMail;

                return Resources.OfflineRegistration;
            }
        }

        public Visibility EMailIcon_Visibility
        {
            get
            {
                if (!OffineChecked)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        public string Text => Resources.SendYourRequestByEMail;

        /// <summary>
        /// Always Collapsed; nothing in this class changes it.
        /// </summary>
        public Visibility Phone_Visibility => Visibility.Collapsed;

        bool offineChecked;
        /// <summary>
        /// The setter notifies the two derived properties rather than itself, which keeps the
        /// caption and icon in step with the check box.
        /// </summary>
        public bool OffineChecked
        {
            get
            {
                return offineChecked;
            }

            set
            {
                offineChecked = value;
                this.firePropertyChanged(nameof(RequestButton_Description));
                this.firePropertyChanged(nameof(EMailIcon_Visibility));
            }
        }

        public DelegateCommand RequestButtonCommand { get; }

        #endregion
        #region Command delegate methods
        private void RequestButtonCommand_Execute(object parameter)
        {
            try
            {
                if (!OffineChecked)
                {
                    _log.WriteLogEntry($"Requesting via email", Logging.LogEntryType.Info_);
                    // The default result is Cancel, and Cancel ends the command before anything
                    // reaches EmailHandling. Offline mode skips this confirmation.
                    var result = MessageDisplay.Show(Resources.Msg_EmailNotProcessedByAutomatedSystem, _GlobalEnvironment.ProgramName + "  " + Resources.MsgBox_Caption, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.Cancel);
                    if (result == MessageBoxResult.Cancel)
                        return;
                }
                else
                {
                    _log.WriteLogEntry($"Offline - Request", Logging.LogEntryType.Info_);
                }
                string programName = _GlobalEnvironment.ProgramName;
                var detectEmailClient = new DetectEmailClient();
                // The same call serves both routes; OffineChecked and the detected client result
                // are passed along with the data.
                EmailHandling.SendEmailWithRequestForRegistration(UserData, UserDataEx, programName, SoftReg, _GlobalEnvironment.FlagEmailOnlineStatus, detectEmailClient.ClientFound, OffineChecked);
            }
            catch (System.Exception ex)
            {
                // The log records only the exception type; the message text goes to the message
                // box.
                _log.WriteLogEntry($"Requesting via email failed() {ex.GetType().ToString()}", Logging.LogEntryType.Exception_);
                MessageDisplay.Show(ex.Message.ToString(), Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
    }
}
