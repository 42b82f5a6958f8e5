/*
 * Turns registration requests into e-mails. The request data is formatted into a body and handed
 * to the default mail client as a mailto URL, or, for offline requests, shown as plain text in a
 * window that saves it to a file. The online body carries URL-encoded line breaks and a &body=
 * prefix; the offline body starts with the target address instead. _EmailWasSend, _Error and the
 * line-break marker are static, so every call in the process shares them. A Win32Exception from
 * starting the mail client leads to a prompt about requesting another way, and Alert_Dalnono sends
 * a separate mail about a web service answer that could not be processed.
 */
using SellaVia.SoftReg.Auto.Properties;
using SellaVia.SoftReg.Auto.Windows;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SellaVia.SoftReg.Auto.Class
{
    using Logging = SellaVia.Logging.Logging;
    public class EmailHandling
    {
        private Logging _log = Logging.GetInstance();
        /// <summary>
        /// Read once when the type initializes; every mailto URL is addressed to it.
        /// </summary>
        private static string _TargetAdress = GlobalEnvironment.emailDalnonoSoftwareRegistration;
        private static bool _EmailWasSend;
        private static bool _Error;
        /// <summary>
        /// URL-encoded CR LF, so the mail client shows line breaks inside the mailto body.
        /// </summary>
        private static string STR_newLine = "%0d%0a";
        /// <summary>
        /// Thirty underscores; separators print it twice, giving a 60-character line.
        /// </summary>
        private static string STR_line = new string('_',30);
        /// <summary>
        /// Singleton captured at type initialization; it supplies the Agent text and the notice
        /// that marketing info went out by e-mail.
        /// </summary>
        private static GlobalEnvironment _GlobalEnvironment = GlobalEnvironment.GetInstance();

        #region public methods
        /// <summary>
        /// Builds the plain-text summary offered when no mail client exists. The company, name,
        /// street and e-mail lines appear only when filled, and the town line only when both
        /// postcode and town are set. Country, request code, user ID and OS are always written, and
        /// the extra spaces pad the labels.
        /// </summary>
        private static string BuildContentForTelephonRequest(UserData _UserData)
        {
            StringBuilder B_ = new StringBuilder();

            if (!string.IsNullOrEmpty(_UserData.Company))
            
                B_.AppendLine(string.Format("{0} : {1}", Resources.Term_Email_Company, _UserData.Company));

            if (!string.IsNullOrEmpty(_UserData.Lastname))
            
                B_.AppendLine(string.Format("{0}    : {1} {2}", 
                    Resources.Term_Email_Name, 
                    _UserData.Firstname, 
                    _UserData.Lastname));

            if (!string.IsNullOrEmpty(_UserData.Street))
            
                B_.AppendLine(string.Format("{0}  : {1} ", Resources.Term_Email_Street, _UserData.Street));
            
            if (!string.IsNullOrEmpty(_UserData.Postcode) && !string.IsNullOrEmpty(_UserData.Town))
            
                B_.AppendLine(string.Format("{0}    : {1} {2}", 
                    Resources.Term_Email_Town, 
                    _UserData.Postcode, 
                    _UserData. Town));

            B_.AppendLine();

            if (!string.IsNullOrEmpty(_UserData.Email))
            
                B_.AppendLine(string.Format("{0}  : {1}", Resources.Term_Email_Email, _UserData.Email));

            B_.AppendLine(string.Format("{0} : {1}", Resources.Term_Email_Country, _UserData.Country));
            B_.AppendLine();
            B_.AppendLine(string.Format("{0}: {1}", Resources.Term_Email_RequestCode, _UserData.RequestCode));
            B_.AppendLine();
            B_.AppendLine(string.Format("{0}: {1}", Resources.Term_Email_UserID, _UserData.GUID));
            // OperatingSystem can show its own error box, after which it returns a single space.
            B_.AppendLine(string.Format("{0}      : {1}", "OS", CommonData.OperatingSystem()));

            return B_.ToString();
        }

        /// <summary>
        /// Opens the default mail client through the shell with a mailto URL built from address +
        /// "?subject=..." + "&amp;body=...". A Win32Exception (no mail client) is passed on to the
        /// caller; any other failure returns false.
        /// </summary>
        private static bool SendEmailWithRequestForRegistrationExtracted(string _mailBody, string _mailSubject, Process aMailApp)
        {
            try
            {
                Process _mailClient = aMailApp;

                // The URL is plain concatenation, for example
                // mailto:address?subject=text&body=text, because the subject already begins with
                // ?subject= and the body with &body=.
                _mailClient.StartInfo.FileName = @"mailto:" + _TargetAdress + _mailSubject + _mailBody;
                _mailClient.StartInfo.UseShellExecute = true;
                _mailClient.StartInfo.RedirectStandardOutput = false;
                _mailClient.Start();

                // True only means the shell accepted the mailto URL; it does not confirm that the
                // mail was sent.
                return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                throw;
            }
            catch (Exception exc)
            {
                // Mailprogramm konnte nicht von selbst ermittelt werden

                return false;
            }
        }

        private static string InstalledOsCulture()
        {
            return CultureInfo.InstalledUICulture.ToString();
        }

        /// <summary>
        /// Creates the request text in two forms. Online (FormatAsOfflineRequest false), the text
        /// starts with &amp;body= and puts URL-encoded breaks between lines for use in a mailto
        /// URL. Offline, it starts with the target address and uses only real line breaks, for
        /// display in the text window.
        /// </summary>
        private static string BuildMailBody(
            UserData _UserData, 
            UserDataEx UserDataEx_, 
            IHDSoftReg _SoftReg, bool FlagEmailOnlineStatus, bool FormatAsOfflineRequest)
        {
            if (FormatAsOfflineRequest) 
            { 
                // Offline text is plain, so the line-break marker in the shared static field is
                // set to empty.
                EmailHandling.STR_newLine =  string.Empty; 
            }

            StringBuilder _mailBodyTemp1 = new StringBuilder();

            if (FormatAsOfflineRequest)
            {
                _mailBodyTemp1.AppendLine(@"mailto: " + GlobalEnvironment.emailDalnonoSoftwareRegistration);
                _mailBodyTemp1.AppendLine(" ");
            }

            if (!FormatAsOfflineRequest)
            {
                _mailBodyTemp1.Append("&body=");
            }


            _mailBodyTemp1.AppendLine(Resources.Email_Body);
            _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            _mailBodyTemp1.AppendLine(Resources.Term_Email_Email + ": " + _UserData.Email + " ");
            _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);

            if (!string.IsNullOrEmpty(_UserData.Lastname))
            {
                _mailBodyTemp1.AppendLine(string.Format("{0}: {1} {2}", Resources.Term_Email_Name, _UserData.Firstname, _UserData.Lastname));
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            }

            _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);

            _mailBodyTemp1.AppendLine(Resources.Email_DoNotChangeText);

            if (!FormatAsOfflineRequest)
            {
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
                // A separator of 60 underscores framed by encoded breaks; the offline branch
                // writes it without them.
                _mailBodyTemp1.AppendLine(string.Format("{0}{0}", EmailHandling.STR_line));
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            }
            else
            {
                _mailBodyTemp1.AppendLine(string.Format("{0}{0}", EmailHandling.STR_line));
            }
            // Requestkey and, further down, GUID must not be null, since both are trimmed.
            _mailBodyTemp1.AppendLine(string.Format("{0}: {1}", Resources.Term_Email_RequestCode, _SoftReg.Requestkey.Trim()));

            if (!FormatAsOfflineRequest)
            {
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            }

            // The placeholders are used out of order: UI-Culture prints {3} (the user's Language),
            // Current Culture prints {4} (the thread's UI culture name), OS Culture prints {2}
            // (the installed UI culture) and Info prints {5} (the Marketing value).
            _mailBodyTemp1.AppendLine(string.Format("{0}: {1}  UI-Culture: {3} " +
                                                    "Current Culture: {4}  OS Culture: {2}   Info [{5}]",
                        Resources.Term_Email_Country,
                        _UserData.Country,
                        CultureInfo.InstalledUICulture.ToString(),
                        _UserData.Language,
                        Thread.CurrentThread.CurrentUICulture.Name,
                            _UserData.Marketing));

            if (!FormatAsOfflineRequest)
            {
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            }

            _mailBodyTemp1.AppendLine(string.Format("{0}: {1}", Resources.Term_Email_UserID, _UserData.GUID.Trim()));


            if (!FormatAsOfflineRequest)
            {
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            }

            _mailBodyTemp1.AppendLine(string.Format("{0}: {1}", "OS", CommonData.OperatingSystem()));

            if (!FormatAsOfflineRequest)
            {
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            }

            // A null Agent prints as empty text, and the online flag prints as True or False.
            _mailBodyTemp1.AppendLine(string.Format("{0} Status Webservice: {1}", _GlobalEnvironment.Agent ?? "", FlagEmailOnlineStatus));

            if (!FormatAsOfflineRequest)
            {
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            }

            if (!FormatAsOfflineRequest)
            {
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
                _mailBodyTemp1.AppendLine(string.Format("{0}{0}", EmailHandling.STR_line));
                _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            }
            else
            {
                _mailBodyTemp1.AppendLine(string.Format("{0}{0}", EmailHandling.STR_line));
            }

            // Include user marketing info only when it has changed somewhere
            if (UserDataEx_.UserHasChangedMarketingFlag && !UserDataEx_.ChangedMarketingInfoWasSubmittedToDalnono)
            {
                // A Marketing value of 0 adds the no-newsletter text and 1 adds the yes text. Any
                // other value adds no line, but the separator below is still written. After a
                // successful online send, the caller raises OnUserInfoSubmittedViaEmail_ for this
                // pending change.
                switch (_UserData.Marketing)
                {
                    case 0:
                        _mailBodyTemp1.AppendLine(Resources.Email_No_Newsletter ?? "");
                        break;
                    case 1:
                        _mailBodyTemp1.AppendLine(Resources.Email_Yes_Newsletter ?? "");
                        break;
                }

                if (!FormatAsOfflineRequest)
                {
                    _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
                    _mailBodyTemp1.AppendLine(string.Format("{0}{0}", EmailHandling.STR_line));
                    _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
                }
                else
                {
                    _mailBodyTemp1.AppendLine(string.Format("{0}{0}", EmailHandling.STR_line));
                }
            }

            return _mailBodyTemp1.ToString();
        }

        /// <summary>
        /// Send email with program request
        /// </summary>
        public static void SendEmailWithRequestForRegistration(UserData _UserData, 
            UserDataEx UserDataEx_,
            string requestForProgramName, 
            IHDSoftReg _SoftReg, 
            bool FlagEmailOnlineStatus,
            bool NoEmailClient = false, 
            bool OfflineRequest = false)
        {
            string _telephonRequest = string.Empty;
            // Cleared at the start of each call, so the value reflects this attempt.
            _EmailWasSend = false;

            // Mail subject
            string _mailSubject = @"?subject=" + Resources.Email_Subject + " " + requestForProgramName;

            // Compose e-mail
            if (!OfflineRequest)
            {
                // Online path: builds the URL-encoded body and hands it to the shell as a mailto
                // URL.
                try
                {
                    // Mail body
                    string _mailBody = BuildMailBody(_UserData, UserDataEx_, _SoftReg, FlagEmailOnlineStatus, false);

                    // Email-Client
                    Process _mailClient = new Process();

                    // Send email
                    _EmailWasSend = SendEmailWithRequestForRegistrationExtracted(_mailBody, _mailSubject, _mailClient);
                    
                    // Mail was send
                    if (_EmailWasSend && !_Error)
                    {
                        // flag user changes      
                        if (UserDataEx_.UserHasChangedMarketingFlag && !UserDataEx_.ChangedMarketingInfoWasSubmittedToDalnono)
                        {
                            // Tells GlobalEnvironment that the pending marketing change has gone
                            // out with this mail.
                            _GlobalEnvironment.OnUserInfoSubmittedViaEmail_();
                        }
                    }
                    else
                    {
                        _Error = true;
                    }
                }
                catch (System.ComponentModel.Win32Exception exc)
                {
                    // no email client is installed - bring up user alternative
                    // to send email request manually
                    MsgNoEmailClient(requestForProgramName, BuildContentForTelephonRequest(_UserData), _UserData.RequestCode, _SoftReg);
                    // The helper rethrows the Win32Exception, which Process.Start raises when no
                    // application handles mailto. The plain-text summary is built before the
                    // prompt appears.
                    _Error = true;
                }
                catch (Exception exc)
                {
                    // Uses the Windows Forms MessageBox; the caption is formatted with the program
                    // name.
                    MessageBox.Show(exc.Message,string.Format(Resources.MsgCaption_ErrorWhileSendingEmailForRegRequest, requestForProgramName),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _Error = true;
                }
            }
            else
            {
                // This branch runs only when OfflineRequest is true, so the condition always holds
                // and the body is built in offline form.
                if (_Error|OfflineRequest)
                {
                    TrySaveRegistrationRequestToFile(BuildMailBody(_UserData, UserDataEx_, _SoftReg, FlagEmailOnlineStatus, true));
                }
            }
        }

        /// <summary>
        /// A null or empty body does nothing. The text window is modal; when it returns true, a
        /// message shows its FileName, which is then passed to explorer.exe.
        /// </summary>
        public static void TrySaveRegistrationRequestToFile(string _mailBody)
        {
            if (!string.IsNullOrEmpty(_mailBody))
            {
                DataTextRequestWindow dataTextRequestWindow = new DataTextRequestWindow(_mailBody);

                // Call frmDataTextRequest window to display content to copy
                if (dataTextRequestWindow.ShowDialog() == true)
                {
                    MessageBox.Show(String.Format(Resources.Msg_OfflineRequestFileSaved,
                                                  Environment.NewLine,
                                                     dataTextRequestWindow.FileName),
                                                         Resources.Msg_OfflineRegistrationRequestTitle,
                                                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                    try
                    {
                        // A failing explorer start is ignored; the user has already been shown
                        // where the file is.
                        System.Diagnostics.Process.Start("explorer.exe", dataTextRequestWindow.FileName);
                    }
                    catch (Exception exc)
                    {
                    }
                }
            }
        }


        /// <summary>
        /// Builds the same kind of mailto URL inline, with the program name and version in the
        /// subject and the web service answer in the body. The using block disposes only the
        /// Process object, and the launched mail client keeps running. A missing mail client shows
        /// CreatingEMailFailed, and any other error shows its own message.
        /// </summary>
        public static void Alert_Dalnono(string AnswerFromWebservice, 
            string _ProgramName, 
            string _ProgramVersion)
        {
            string _mailSubject = string.Format(@"?subject=Webservice Alert: {0} {1}", _ProgramName, _ProgramVersion);
            string _mailBody = string.Empty;

            StringBuilder _mailBodyTemp1 = new StringBuilder();

            _mailBodyTemp1.Append("&body=");
            _mailBodyTemp1.AppendLine(Resources.Email_TheAnswerCouldNotBeProcessed);
            _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);
            _mailBodyTemp1.AppendLine(_ProgramName + " " + _ProgramVersion + " " + AnswerFromWebservice);
            _mailBodyTemp1.AppendLine(EmailHandling.STR_newLine);

            _mailBody = _mailBodyTemp1.ToString();

            try
            {
                using (Process _mailClient = new Process())
                {
                    _mailClient.StartInfo.FileName = @"mailto:" + _TargetAdress
                                                                + _mailSubject
                                                                + _mailBody;
                    _mailClient.StartInfo.UseShellExecute = true;
                    _mailClient.StartInfo.RedirectStandardOutput = false;
                    _mailClient.Start();
                }
            }
            catch (System.ComponentModel.Win32Exception exc)
            {
                MessageBox.Show(Resources.CreatingEMailFailed,
                                    Resources.MsgBox_Caption,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, _ProgramName + " - Problem with sending an e-mail to Dalnono",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion public methods

        /// <summary>
        /// Shows a Yes/No error box that combines CreatingEMailFailed with
        /// DoYouWantToAlternativelyRequest, with the program name in the caption.
        /// </summary>
        private static void MsgNoEmailClient(string _ProgramName, string _telephonRequest, string _RequestCode, IHDSoftReg _softReg)
        {
            DialogResult result = MessageBox.Show(Resources.CreatingEMailFailed + Environment.NewLine 
                + Environment.NewLine + Resources.DoYouWantToAlternativelyRequest,
                    string.Format(Resources.MsgBoxCaption_CreatingEMailFailed, _ProgramName), 
                        MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Error);
        }
    }
}
