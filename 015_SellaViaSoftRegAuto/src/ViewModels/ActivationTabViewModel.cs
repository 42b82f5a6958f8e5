/*
 * Runs activation from the activation tab. It keeps the entered authorisation code and rewrites it
 * into the form that SoftReg verifies, then saves the registration and reports the outcome through
 * visibility flags, message boxes and the ActivatedChanged event. ProcessActivation is the entry
 * point: it calls DetermineTypeOfKey, then VerifyActivationEntry, then picks the success path or
 * the message path from the registration file's owner and the user's administrator rights. SoftReg
 * is dereferenced without a null check, so it has to be assigned before a command runs. The
 * GlobalEnvironment singleton carries the plus-key flag, and the constructor mirrors that flag
 * into PlusKeyVisibility.
 */
using SellaVia.WPF.Controlls;
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using SellaVia.SoftReg.Auto.Class;
using SellaVia.SoftReg.Auto.Properties;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    using Logging = SellaVia.Logging.Logging;
    internal class ActivationTabViewModel : BaseViewModel
    {
        private Logging _log = Logging.GetInstance();
        GlobalEnvironment _GlobalEnvironment = GlobalEnvironment.GetInstance();
        private string _PlusKey_Portable;
        /// <summary>
        /// Ereignis wird ausgelöst, wenn Sprache gewechselt wird. In der Main.Xaml für Sprachwechsel auf allen 3 Tabs
        /// </summary>
        public event EventHandler CurrentCultureChanged;
        /// <summary>
        /// Ereignis wird ausgelöst, wenn das Produkt erfolgreich aktiviert wurde.
        /// </summary>
        public event EventHandler ActivatedChanged;
        /// <summary>
        /// Builds both commands and fills Languages with a fixed list of twelve cultures. It then
        /// picks the culture whose name equals the current thread culture and falls back to the
        /// first entry, de-DE, when none matches; for example, a thread culture of en-AU matches
        /// nothing and yields de-DE. Languages already exists here because its property initializer
        /// runs before the constructor body.
        /// </summary>
        public ActivationTabViewModel()
        {
            CommonSettingsButtonCommand = new DelegateCommand(CommonSettingsButtonCommand_Execute);
            ActivateButtonCommand = new DelegateCommand(ActivateButtonCommand_Execute);
            var languages = new List<string>()
            {
                "de-DE","en-GB", "pl-PL", "cs-CZ", "fr-FR", "en-US", "nl-NL", "it-IT", "ru-RU", "zh-CN", "nb-NO" , "es-ES"
            };
            languages.ForEach(n =>
            {
                Languages.Add(new CultureInfo(n));
            });
            // Assigns the backing field rather than SelectedLanguage, so the thread cultures stay
            // untouched and no notification or CurrentCultureChanged event fires during
            // construction.
            selectedLanguage = Languages.Where(n => n.Name == Thread.CurrentThread.CurrentCulture.Name).FirstOrDefault();
            if (selectedLanguage == null)
                selectedLanguage = Languages.First();

            // Only notifications for ActivatedWithPluskey update PlusKeyVisibility. Until one
            // arrives the icon stays Collapsed, even if the flag was already true when this view
            // model was created.
            _GlobalEnvironment.PropertyChanged += (s, e) =>
            {
                if(e.PropertyName.Equals(nameof(GlobalEnvironment.ActivatedWithPluskey)))
                {
                    PlusKeyVisibility = _GlobalEnvironment.ActivatedWithPluskey ? Visibility.Visible : Visibility.Collapsed;
                }
            };

        }

        /// <summary>
        /// Gibt die zur Verfügung stehenden Sprachen der Registrierungsform wieder.
        /// </summary>
        public List<CultureInfo> Languages { get; } = new List<CultureInfo>();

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
        public string CommonSettings_Description => Resources.CommonSettings;
        public string AuthorisationCode_Description => Resources.AuthorisationCode;
        public string RequestCode_Description => Resources.Term_Email_RequestCode;
        /// <summary>
        /// Read on each binding evaluation, so SoftReg must be assigned before the view binds to
        /// it.
        /// </summary>
        public string RequestCode => SoftReg.Requestkey;
        CultureInfo selectedLanguage;

        private string authorisationCode;
        /// <summary>
        /// The setter always raises a notification, so the rewrites that DetermineTypeOfKey makes
        /// (upper-casing, plus-key conversion) appear in the bound text box.
        /// </summary>
        public string AuthorisationCode
        {
            get { return authorisationCode; }
            set
            {
                authorisationCode = value;
                firePropertyChanged(nameof(AuthorisationCode));
            }
        }

        public DelegateCommand CommonSettingsButtonCommand { get; }
        private Visibility errorVisibility = Visibility.Collapsed;
        /// <summary>
        /// VerifyActivationEntry sets this and CheckVisibility as an opposite pair: one Visible,
        /// the other Collapsed.
        /// </summary>
        public Visibility ErrorVisibility
        {
            get { return errorVisibility; }
            set
            {
                errorVisibility = value;
                this.firePropertyChanged(nameof(ErrorVisibility));
            }
        }

        private Visibility checkVisibility = Visibility.Collapsed;
        public Visibility CheckVisibility
        {
            get { return checkVisibility; }
            set
            {
                checkVisibility = value;
                this.firePropertyChanged(nameof(CheckVisibility));
            }
        }
        public string ActivateButton_Description => Resources.Activate;

        private bool activateButton_IsEnabled = true;
        public bool ActivateButton_IsEnabled
        {
            get { return activateButton_IsEnabled; }
            set
            {
                activateButton_IsEnabled = value;
                this.firePropertyChanged(nameof(ActivateButton_IsEnabled));
            }
        }
        public DelegateCommand ActivateButtonCommand { get; }
        #endregion
        /// <summary>
        /// Gibt oder setzt die momentan gewählte Sprache.
        /// </summary>
        public CultureInfo SelectedLanguage
        {
            get { return selectedLanguage; }
            set
            {
                // Only a real change switches both thread cultures; with the generated Resources
                // class, CurrentUICulture decides which language its properties return.
                // CurrentCultureChanged lets listeners outside this tab refresh as well.
                if (selectedLanguage != value)
                {
                    selectedLanguage = value;
                    Thread.CurrentThread.CurrentCulture = value;
                    Thread.CurrentThread.CurrentUICulture = value;
                    firePropertyChanged(string.Empty);
                    CurrentCultureChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string PlusKeyToolTip => Resources.PlusKeyToolTip;
        private Visibility plusKeyVisibility = Visibility.Collapsed;
        public Visibility PlusKeyVisibility
        {
            get
            {
                return plusKeyVisibility;
            }
            set
            {
                plusKeyVisibility = value;
                this.firePropertyChanged(nameof(PlusKeyVisibility));
            }
        }

        /// <summary>
        /// Cleared when no code was entered, and after a failed verification when
        /// GlobalEnvironment.CalledFromSplash is set. Set again in SuccessfullyActivated.
        /// </summary>
        private bool startButton_IsEnabled = true;
        public bool StartButton_IsEnabled
        {
            get { return startButton_IsEnabled; }
            set
            {
                startButton_IsEnabled = value;
                this.firePropertyChanged(nameof(StartButton_IsEnabled));
            }
        }

        #region Command delegate methods
        private void CommonSettingsButtonCommand_Execute(object parameter)
        {
            DialogHelper.ShowDialog(UserDataEx);
        }

        /// <summary>
        /// Returns at once when HandleDSGVO.IsRegistrationAllowed is false. Without UserData or an
        /// e-mail address it shows a message and opens the user data dialog instead of activating,
        /// so a retry needs another click.
        /// </summary>
        private void ActivateButtonCommand_Execute(object parameter)
        {
            if (!HandleDSGVO.IsRegistrationAllowed())
                return;

            if (UserData == null || string.IsNullOrEmpty(UserData.Email))
            {
                MessageDisplay.Show(string.Format(Resources.Msg_vaildEmailIsRequired, Environment.NewLine), Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None);
                DialogHelper.ShowDialog(UserData);
                return;
            }

            // Passing false means an empty code leads to the missing-code message.
            ProcessActivation(false);
        }

        /// <summary>
        /// Übernimmt den Aufruf von Aktivieren des Programms und darauf Bestätigung der Aktivierung.
        /// </summary>
        public void ProcessActivation(bool HasPlusKey = false)
        {
            // An empty code skips verification entirely. The missing-code message appears only
            // when HasPlusKey is false; the nested call from DetermineTypeOfKey passes true.
            if (!string.IsNullOrEmpty(AuthorisationCode))
            {
                try
                {
                    // May rewrite AuthorisationCode. For a valid plus key it also runs a nested
                    // ProcessActivation(true) with the converted key before returning here. The
                    // verification below then uses whatever AuthorisationCode holds afterwards.
                    DetermineTypeOfKey();
                    if (VerifyActivationEntry())
                    {
                        // The OS version string decides the branch: "NT 5.1" is treated as Windows
                        // XP and compares the file owner with "Administrator", while later
                        // versions compare with "Admin". On XP a non-administrator gets only the
                        // elevation message.
                        if (Environment.OSVersion.ToString().Contains("NT 5.1"))
                        {
                            // Windows XP
                            if (AccessFileSystem.FileOwner(AccessFileSystem.FileName, _log).Contains("Administrator"))
                            {
                                if (AccessFileSystem.IsAdministrator())
                                {
                                    SuccessfullyActivated();
                                }
                                else
                                {
                                    WindowsXpNeedsElevatedPrivileges();
                                }
                            }
                            else
                            {
                                SuccessfullyActivated();
                            }
                        }
                        else
                        {
                            // ab Windows Vista
                            try
                            {
                                // Errors from reading the owner, or from anything inside this
                                // branch, are caught by the catch below, logged and shown, so they
                                // never reach the outer catch.
                                if (AccessFileSystem.FileOwner(AccessFileSystem.FileName, _log).Contains("Admin"))
                                {
                                    if (AccessFileSystem.IsAdministrator())
                                    {
                                        SuccessfullyActivated();
                                    }
                                    else
                                    {
                                        // Wenn Datei als Administrator angelegt wurde, aber im Anschluss als normaler Anwender eine Aktualisierung vorgenommen wird,
                                        // wird die aktuelle Datei gelöscht und als registrierte Version erneut angelegt.
                                        try
                                        {
                                            // This path neither calls SuccessfullyActivated nor
                                            // raises ActivatedChanged, so no thank-you message
                                            // appears and StartButton_IsEnabled keeps its value.
                                            File.Delete(AccessFileSystem.FileName);
                                            SoftReg.Save(AccessFileSystem.FileName);
                                        }
                                        catch (Exception ex)
                                        {
                                            _log.WriteLogEntry(@"NT 6.x The file owner is in a group of the administrators but not the current user", Logging.LogEntryType.Exception_);
                                            _log.WriteLogEntry($"ProcessActivation failed #1289 with {ex.Message}.", Logging.LogEntryType.Exception_);

                                            MessageDisplay.Show(ex.Message, "ProcessActivation - Try to DeleteRegFile", MessageBoxButton.OK, MessageBoxImage.Error);
                                        }
                                    }

                                }
                                else
                                {
                                    SuccessfullyActivated();
                                }
                            }
                            catch (Exception ex)
                            {
                                _log.WriteLogEntry($"ProcessActivation failed #1299 with {ex.Message}.", Logging.LogEntryType.Exception_);
                                string exMessage = ex?.InnerException?.ToString();
                                if (string.IsNullOrEmpty(exMessage)) exMessage = "";
                                // The message box shows the outer message, a blank line, then the
                                // full inner exception text if there is one.
                                MessageDisplay.Show(ex.Message.ToString() + Environment.NewLine + Environment.NewLine + exMessage, "SoftRegAuto - ProcessActivation", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                            }
                        }
                    }
                    else
                    {
                        _log.WriteLogEntry("Activation #1309 with " + AuthorisationCode + " code failed.", Logging.LogEntryType.Info_);
                        // Bei ungültigem Code wird die SoftReg-Dll neu aus der Datei eingelesen - Prüfung auf Gültigkeit wird nachgeholt.
                        DisplayCurrentRegInfo();

                        // Only when opened from the splash screen does a failed code also clear
                        // StartButton_IsEnabled.
                        if (_GlobalEnvironment.CalledFromSplash)
                            StartButton_IsEnabled = false;
                    }
                }
                catch (Exception ex)
                {
                    // Errors at this level are only logged and the user sees no message. The two
                    // log lines after the if/else still run.
                    string exMessage = ex?.InnerException?.ToString();
                    if (string.IsNullOrEmpty(exMessage)) exMessage = "";
                    _log.WriteLogEntry("ProcessActivation failed #1316 with " + ex.Message + Environment.NewLine + exMessage + " ", Logging.LogEntryType.Exception_);
                }
            }
            else
            {
                if (!HasPlusKey)
                {
                    NoActivationKeyEntered();
                }
            }

            // Runs on every path, including the nested plus-key call, so this pair of log lines
            // can appear twice for one click. The logged date is one day before
            // SoftReg.ExpirationDate.
            _log.WriteLogEntry("Set to expiration date " + (SoftReg.ExpirationDate - new TimeSpan(1, 0, 0, 0)).ToShortDateString(), Logging.LogEntryType.Info_);
            _log.WriteLogEntry("ProcessActivation finished with  _SoftReg.Save(" + AccessFileSystem.FileName + ")", Logging.LogEntryType.Info_);
        }

        /// <summary>
        /// Ermittelt den Schlüsseltyp und konvertiert wenn es sich um PlusKey handelt.
        /// </summary>
        private void DetermineTypeOfKey()
        {
            // Classifies by a length of 9 plus a separator character. For example, "ab12-cd34"
            // contains '-' and becomes "AB12-CD34", while "ab12+cd34" is handled as a plus key.
            // Anything else, such as "secret", only gets its first letter upper-cased to "Secret".
            // A 9-character code holding both '-' and '+' takes the '-' branch. The value is
            // non-empty because ProcessActivation checks it first; an empty string would make
            // Substring throw.
            var s = AuthorisationCode;
            if (s.Contains("-") && s.Length == 9)
            {
                _log.WriteLogEntry("Checking standard activation code " + AuthorisationCode, Logging.LogEntryType.Info_);
                AuthorisationCode = s.ToUpper();
            }
            else if (s.Contains("+") && s.Length == 9)
            {
                _log.WriteLogEntry("Checking +time key " + AuthorisationCode, Logging.LogEntryType.Info_);
                AuthorisationCode = s.ToUpper();
                _PlusKey_Portable = AuthorisationCode;
                // PlusKey checks the entered key against the request key and exposes separate
                // check-digit and program-id results.
                IPlusKeyPortable plusKey = new PlusKey(SoftReg.Requestkey, AuthorisationCode);
                if (plusKey.CheckDigitOk && plusKey.ProgramIdCheckOk)
                {
                    AuthorisationCode = plusKey.Get_AuthorisationKeyFromPlusKey.ToString().ToUpper();
                    // The nested call runs DetermineTypeOfKey again on the converted code, then
                    // verification and the success path. HasPlusKey true suppresses the
                    // missing-code message in that call.
                    ProcessActivation(true);
                    _log.WriteLogEntry("Activation with pluskey " + AuthorisationCode + " code successfully activated.", Logging.LogEntryType.Info_);
                    // The flag is set only after the nested call returns, so the confirmation
                    // message chosen inside that call saw its earlier value. Setting it also
                    // triggers the PlusKeyVisibility handler.
                    _GlobalEnvironment.ActivatedWithPluskey = true;
                }
                else
                {
                    // A program-id mismatch is reported before a check-digit failure, so a key
                    // failing both shows only the program message. Returning here ends only this
                    // method; ProcessActivation continues and verifies the upper-cased plus key as
                    // it stands.
                    if (!plusKey.ProgramIdCheckOk)
                    {
                        _log.WriteLogEntry("Activation with " + AuthorisationCode + " code failed. Wrong programID.", Logging.LogEntryType.Info_);
                        MessageDisplay.Show("The authorisation code " + AuthorisationCode + " entered is not matching for this program.", Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    if (!plusKey.CheckDigitOk)
                    {
                        _log.WriteLogEntry("Activation with " + AuthorisationCode + " code failed. CheckDigit failed.", Logging.LogEntryType.Info_);
                        MessageDisplay.Show(Resources.Msg_SoftReg_Check_Expired_0, Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
            }
            else
            {
                _log.WriteLogEntry("Checking given passkey '" + AuthorisationCode + "'", Logging.LogEntryType.Info_);
                AuthorisationCode = s.Substring(0, 1).ToUpper() + s.Substring(1, s.Length - 1);
            }
            _log.WriteLogEntry("Determine TypeOfKey finished with " + AuthorisationCode, Logging.LogEntryType.Info_);
        }

        /// <summary>
        /// Verify ActivationCode
        /// </summary>
        /// <returns></returns>
        private bool VerifyActivationEntry()
        {
            bool retVal;
            // Only a code accepted by Verify is stored as Answerkey, checked by SoftReg and saved.
            var v = new Verify(SoftReg);
            if (v.ToVerify(AuthorisationCode))
            {
                SoftReg.Answerkey = AuthorisationCode;
                SoftReg.Check();
                try
                {
                    _log.WriteLogEntry(" VerifyActivationEntry _SoftReg.Save() " + AccessFileSystem.FileName, Logging.LogEntryType.Info_);
                    // Without a third-party program name the library saves to its default
                    // location. With one, the registration is written to a .dat file named after
                    // that program in a fixed folder under c:\ProgramData.
                    if (string.IsNullOrEmpty(_GlobalEnvironment.ProgramName3rdParty))
                    {
                        SoftReg.Save();
                    }
                    else
                    {
                        var copyFileTo = @"c:\ProgramData\Dalnono\" + _GlobalEnvironment.ProgramName3rdParty + ".dat";
                        SoftReg.Save(copyFileTo);
                    }
                }
                catch (Exception ex)
                {
                    // A failed save is only logged, and verification still counts as successful.
                    _log.WriteLogEntry(ex.Message + " by VerifyActivationEntry on _SoftReg.Save of " + AuthorisationCode, Logging.LogEntryType.Exception_);

                }

                // A classic general key adds the plus-key entry to the user registration data; any
                // other accepted key removes that entry and clears the flag.
                if (v.IsClassicGeneralKey)
                {
                    this.AddPlusKeyToUserData();
                }
                else
                {
                    this.RemovePlusKeyFromUserData();
                    _GlobalEnvironment.ActivatedWithPluskey = false;
                }

                ErrorVisibility = Visibility.Collapsed;
                CheckVisibility = Visibility.Visible;
                retVal = true;
            }
            else
            {
                CheckVisibility = Visibility.Collapsed;
                ErrorVisibility = Visibility.Visible;
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Does nothing without UserData or a request key. The entry is added only when
        /// HandlePlusKey reports none yet, so repeated activations do not duplicate it, and the
        /// flag is set only in that case.
        /// </summary>
        private void AddPlusKeyToUserData()
        {
            if (UserData != null)
            {
                if (!string.IsNullOrEmpty(SoftReg.Requestkey))
                {
                    IHandlePlusKey ud = new HandlePlusKey(UserData, SoftReg.Requestkey, HandleUserData.GetFileName_UserReg_Dat());
                    if (!ud.HasKey())
                    {
                        ud.AddKey();
                        _GlobalEnvironment.ActivatedWithPluskey = true;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of AddPlusKeyToUserData: it removes the entry only if one exists and clears the
        /// flag only then.
        /// </summary>
        public void RemovePlusKeyFromUserData()
        {
            if (UserData != null)
            {
                if (!string.IsNullOrEmpty(SoftReg.Requestkey))
                {
                    IHandlePlusKey ud = new HandlePlusKey(UserData, SoftReg.Requestkey, HandleUserData.GetFileName_UserReg_Dat());
                    if (ud.HasKey())
                    {
                        ud.RemoveKey();
                        _GlobalEnvironment.ActivatedWithPluskey = false;
                    }
                }
            }
        }

        /// <summary>
        /// Wird bei erfolgreicher Aktivierung aufgerufen
        /// </summary>
        private void SuccessfullyActivated()
        {
            // Re-enables start and logs the registration file's owner; a failure while reading the
            // owner is only logged. It then shows the thank-you text matching the plus-key flag
            // and raises ActivatedChanged last, after the modal message box has been dismissed.
            StartButton_IsEnabled = true;
            _log.WriteLogEntry("Successfully activated. Write code into the data file", Logging.LogEntryType.Info_);
            try
            {
                _log.WriteLogEntry("file owner is " + AccessFileSystem.FileOwner(AccessFileSystem.FileName, null), Logging.LogEntryType.Info_);
            }
            catch (Exception ex)
            {
                _log.WriteLogEntry(ex.Message + " by AccessFileSystem.FileOwner of " + AccessFileSystem.FileName, Logging.LogEntryType.Exception_);
            }
            if (!_GlobalEnvironment.ActivatedWithPluskey)
                ConfirmationMessage_OnlineRegistration();
            else
                ConfirmationMessage_PlusKey();

            ActivatedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Passes the line break and either the third-party program name, when one is set, or
        /// GlobalEnvironment.ProgramName as the format arguments.
        /// </summary>
        private void ConfirmationMessage_PlusKey()
        {
            if (!string.IsNullOrEmpty(_GlobalEnvironment.ProgramName3rdParty))
                MessageBox.Show(string.Format(Resources.ThankYourForRegistrationPlusKey, Environment.NewLine, _GlobalEnvironment.ProgramName3rdParty), Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            else
            MessageBox.Show(string.Format(Resources.ThankYourForRegistrationPlusKey, Environment.NewLine, _GlobalEnvironment.ProgramName), Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Same name choice as the plus-key message, with the online-registration text.
        /// </summary>
        private void ConfirmationMessage_OnlineRegistration()
        {
            if (!string.IsNullOrEmpty(_GlobalEnvironment.ProgramName3rdParty))
                MessageBox.Show(string.Format(Resources.ThankYouForRegistering, Environment.NewLine, _GlobalEnvironment.ProgramName3rdParty), Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            else
                MessageBox.Show(string.Format(Resources.ThankYouForRegistering, Environment.NewLine, _GlobalEnvironment.ProgramName), Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Wird bei Windows XP aufgerufen, wenn Rechte fehlen
        /// </summary>
        private void WindowsXpNeedsElevatedPrivileges()
        {
            _log.WriteLogEntry(@"NT 5.1 The file owner is in a group of the administrators but not the current user", Logging.LogEntryType.Error_);
            MessageDisplay.Show(string.Format(Resources.Msg_RequiresElevatedPrivileges, Environment.NewLine), Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Wird aufgerufen, wenn kein Key eingegeben wurde.
        /// </summary>
        private void NoActivationKeyEntered()
        {
            _log.WriteLogEntry("No activation " + AuthorisationCode + " entered. Inform user by msg.", Logging.LogEntryType.Info_);

            StartButton_IsEnabled = false;
            MessageDisplay.Show(Resources.Msg_EnterAuthorisationCode, Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

        }

        /// <summary>
        /// Re-reads the registration through CheckFromSettings, passing 0 when IsWithoutGracePeriod
        /// is set and the default otherwise, then calls Update.
        /// </summary>
        private void DisplayCurrentRegInfo()
        {
            // Bei Fehlerfall wird SoftReg neu aus der Datei eingelesen
            if (_GlobalEnvironment.IsWithoutGracePeriod)
                this.SoftReg.CheckFromSettings(0);
            else
                this.SoftReg.CheckFromSettings();

            Update();
        }

        #endregion

    }
}
