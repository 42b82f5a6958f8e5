using System.Globalization;
using System.Resources;

namespace SellaVia.SoftReg.Auto.Properties
{
    /// <summary>
    /// Texts of the registration dialog, read from Resources.resx in the current UI culture.
    /// </summary>
    public static class Resources
    {
        private static ResourceManager m_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("SellaVia.SoftReg.Auto.Properties.Resources", typeof(Resources).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        public static string About
        {
            get { return ResourceManager.GetString("About", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activate.
        /// </summary>
        public static string Activate
        {
            get { return ResourceManager.GetString("Activate", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activation.
        /// </summary>
        public static string Activation
        {
            get { return ResourceManager.GetString("Activation", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apparently there is no network connection.{0}Please check the connection or request the authorisation code by e-mail..
        /// </summary>
        public static string ApparentlyNoNetworkConnection
        {
            get { return ResourceManager.GetString("ApparentlyNoNetworkConnection", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorisation code.
        /// </summary>
        public static string AuthorisationCode
        {
            get { return ResourceManager.GetString("AuthorisationCode", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Common settings.
        /// </summary>
        public static string CommonSettings
        {
            get { return ResourceManager.GetString("CommonSettings", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contact data / language.
        /// </summary>
        public static string ContactDataLanguage
        {
            get { return ResourceManager.GetString("ContactDataLanguage", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The e-mail could not be created..
        /// </summary>
        public static string CreatingEMailFailed
        {
            get { return ResourceManager.GetString("CreatingEMailFailed", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you want to request the authorisation code another way?.
        /// </summary>
        public static string DoYouWantToAlternativelyRequest
        {
            get { return ResourceManager.GetString("DoYouWantToAlternativelyRequest", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please send me an authorisation code for the software registration..
        /// </summary>
        public static string Email_Body
        {
            get { return ResourceManager.GetString("Email_Body", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please do not change the following text..
        /// </summary>
        public static string Email_DoNotChangeText
        {
            get { return ResourceManager.GetString("Email_DoNotChangeText", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to I do not want to receive information by e-mail..
        /// </summary>
        public static string Email_No_Newsletter
        {
            get { return ResourceManager.GetString("Email_No_Newsletter", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to software-registration@vendor.example.
        /// </summary>
        public static string Email_SoftwareRegistration_DE
        {
            get { return ResourceManager.GetString("Email_SoftwareRegistration_DE", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Software registration.
        /// </summary>
        public static string Email_Subject
        {
            get { return ResourceManager.GetString("Email_Subject", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The answer of the web service could not be processed..
        /// </summary>
        public static string Email_TheAnswerCouldNotBeProcessed
        {
            get { return ResourceManager.GetString("Email_TheAnswerCouldNotBeProcessed", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to I want to receive information by e-mail..
        /// </summary>
        public static string Email_Yes_Newsletter
        {
            get { return ResourceManager.GetString("Email_Yes_Newsletter", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expiration date.
        /// </summary>
        public static string ExpirationDate
        {
            get { return ResourceManager.GetString("ExpirationDate", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Request your free authorisation code in the web browser..
        /// </summary>
        public static string FreeAuthorisationCode
        {
            get { return ResourceManager.GetString("FreeAuthorisationCode", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to I want to register offline.
        /// </summary>
        public static string IWantToRegisterOffline
        {
            get { return ResourceManager.GetString("IWantToRegisterOffline", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licence has expired. Please activate the program..
        /// </summary>
        public static string Info_IsExpiredNeedOfActivation
        {
            get { return ResourceManager.GetString("Info_IsExpiredNeedOfActivation", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The program runs for a limited time period: {0} days left..
        /// </summary>
        public static string Info_RuningLimitedTimePeriod
        {
            get { return ResourceManager.GetString("Info_RuningLimitedTimePeriod", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The program runs with a grace period: {0} days left..
        /// </summary>
        public static string Info_RuningWithGracePeriod
        {
            get { return ResourceManager.GetString("Info_RuningWithGracePeriod", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The program runs without limitations..
        /// </summary>
        public static string Info_RuningWithoutLimitations
        {
            get { return ResourceManager.GetString("Info_RuningWithoutLimitations", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} - Creating the e-mail failed.
        /// </summary>
        public static string MsgBoxCaption_CreatingEMailFailed
        {
            get { return ResourceManager.GetString("MsgBoxCaption_CreatingEMailFailed", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Software registration.
        /// </summary>
        public static string MsgBox_Caption
        {
            get { return ResourceManager.GetString("MsgBox_Caption", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} - Error while sending the e-mail for the registration request.
        /// </summary>
        public static string MsgCaption_ErrorWhileSendingEmailForRegRequest
        {
            get { return ResourceManager.GetString("MsgCaption_ErrorWhileSendingEmailForRegRequest", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail requests are not processed by the automated system, so the answer can take some time..
        /// </summary>
        public static string Msg_EmailNotProcessedByAutomatedSystem
        {
            get { return ResourceManager.GetString("Msg_EmailNotProcessedByAutomatedSystem", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please enter the authorisation code..
        /// </summary>
        public static string Msg_EnterAuthorisationCode
        {
            get { return ResourceManager.GetString("Msg_EnterAuthorisationCode", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The web service gave no answer that could be used..
        /// </summary>
        public static string Msg_Error_WebSeviceRespondNull
        {
            get { return ResourceManager.GetString("Msg_Error_WebSeviceRespondNull", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The program was activated with a plus key.{0}{1}.
        /// </summary>
        public static string Msg_Info_ProgramWasActivatedWithPlusKey
        {
            get { return ResourceManager.GetString("Msg_Info_ProgramWasActivatedWithPlusKey", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insufficient access rights to the registration files.{0}{1}.
        /// </summary>
        public static string Msg_InsufficientAccessRights
        {
            get { return ResourceManager.GetString("Msg_InsufficientAccessRights", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offline registration request.
        /// </summary>
        public static string Msg_OfflineRegistrationRequestTitle
        {
            get { return ResourceManager.GetString("Msg_OfflineRegistrationRequestTitle", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The offline request was saved.{0}{1}.
        /// </summary>
        public static string Msg_OfflineRequestFileSaved
        {
            get { return ResourceManager.GetString("Msg_OfflineRequestFileSaved", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid e-mail address.{0}It is needed to send you the authorisation code..
        /// </summary>
        public static string Msg_PleaseEnterE_MailAddress
        {
            get { return ResourceManager.GetString("Msg_PleaseEnterE_MailAddress", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licence ends soon.{0}Do you want to renew it now? {1} days left..
        /// </summary>
        public static string Msg_QuestionRenewTimeLimit
        {
            get { return ResourceManager.GetString("Msg_QuestionRenewTimeLimit", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you want to request a new code online?.
        /// </summary>
        public static string Msg_Question_WantRequestNewCodeOnline
        {
            get { return ResourceManager.GetString("Msg_Question_WantRequestNewCodeOnline", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The activation requires elevated privileges.{0}Please start the program as administrator..
        /// </summary>
        public static string Msg_RequiresElevatedPrivileges
        {
            get { return ResourceManager.GetString("Msg_RequiresElevatedPrivileges", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The check digit of the authorisation code is not correct..
        /// </summary>
        public static string Msg_SoftReg_Check_CheckDigit_0
        {
            get { return ResourceManager.GetString("Msg_SoftReg_Check_CheckDigit_0", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please check the authorisation code you entered..
        /// </summary>
        public static string Msg_SoftReg_Check_CheckDigit_1
        {
            get { return ResourceManager.GetString("Msg_SoftReg_Check_CheckDigit_1", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The authorisation code expired {0} days ago..
        /// </summary>
        public static string Msg_SoftReg_Check_Expired_0
        {
            get { return ResourceManager.GetString("Msg_SoftReg_Check_Expired_0", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please request a new authorisation code..
        /// </summary>
        public static string Msg_SoftReg_Check_Expired_1
        {
            get { return ResourceManager.GetString("Msg_SoftReg_Check_Expired_1", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The program cannot be activated with this code..
        /// </summary>
        public static string Msg_SoftReg_Check_Expired_2
        {
            get { return ResourceManager.GetString("Msg_SoftReg_Check_Expired_2", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The check of the authorisation code failed..
        /// </summary>
        public static string Msg_SoftReg_Check_Failed
        {
            get { return ResourceManager.GetString("Msg_SoftReg_Check_Failed", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The authorisation code has the pattern XXXX-XXXX.{0}The code entered is: {1}.
        /// </summary>
        public static string Msg_SoftReg_HintForCorrectKeyPattern
        {
            get { return ResourceManager.GetString("Msg_SoftReg_HintForCorrectKeyPattern", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Check remaining days.
        /// </summary>
        public static string Msg_Title_CeckRemaingDays
        {
            get { return ResourceManager.GetString("Msg_Title_CeckRemaingDays", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The user data could not be read.{0}Please contact {1}..
        /// </summary>
        public static string Msg_UserDataFailedToRead
        {
            get { return ResourceManager.GetString("Msg_UserDataFailedToRead", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The web service does not respond.{0}Please try again later or request the authorisation code by e-mail..
        /// </summary>
        public static string Msg_WebserviceDoesntRespond
        {
            get { return ResourceManager.GetString("Msg_WebserviceDoesntRespond", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A valid e-mail address is required.{0}Please enter your e-mail address..
        /// </summary>
        public static string Msg_vaildEmailIsRequired
        {
            get { return ResourceManager.GetString("Msg_vaildEmailIsRequired", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offline registration.
        /// </summary>
        public static string OfflineRegistration
        {
            get { return ResourceManager.GetString("OfflineRegistration", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Online activation.
        /// </summary>
        public static string OnlineActivation
        {
            get { return ResourceManager.GetString("OnlineActivation", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please note:{0}the installation procedure {1} has no grace period..
        /// </summary>
        public static string PleaseNoteX0InstallationProcedureWithNoGracePeriod
        {
            get { return ResourceManager.GetString("PleaseNoteX0InstallationProcedureWithNoGracePeriod", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please request the registration via the web service.{0}Do you want to do this now?.
        /// </summary>
        public static string PleaseRequestRegistrationViaWebservice
        {
            get { return ResourceManager.GetString("PleaseRequestRegistrationViaWebservice", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The program was activated with a plus key..
        /// </summary>
        public static string PlusKeyToolTip
        {
            get { return ResourceManager.GetString("PlusKeyToolTip", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Registration info.
        /// </summary>
        public static string RegistrationInfo
        {
            get { return ResourceManager.GetString("RegistrationInfo", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remaining days.
        /// </summary>
        public static string RemainingDays
        {
            get { return ResourceManager.GetString("RemainingDays", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Request via e-mail.
        /// </summary>
        public static string RequestViaEMail
        {
            get { return ResourceManager.GetString("RequestViaEMail", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Request via e-mail or offline.
        /// </summary>
        public static string RequestViaEMailOrOffline
        {
            get { return ResourceManager.GetString("RequestViaEMailOrOffline", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Request via web browser.
        /// </summary>
        public static string RequestViaWebBrowser
        {
            get { return ResourceManager.GetString("RequestViaWebBrowser", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save to file.
        /// </summary>
        public static string SaveToFile
        {
            get { return ResourceManager.GetString("SaveToFile", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send your request by e-mail..
        /// </summary>
        public static string SendYourRequestByEMail
        {
            get { return ResourceManager.GetString("SendYourRequestByEMail", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show my data.
        /// </summary>
        public static string ShowMyData
        {
            get { return ResourceManager.GetString("ShowMyData", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Company.
        /// </summary>
        public static string Term_Email_Company
        {
            get { return ResourceManager.GetString("Term_Email_Company", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        public static string Term_Email_Country
        {
            get { return ResourceManager.GetString("Term_Email_Country", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail.
        /// </summary>
        public static string Term_Email_Email
        {
            get { return ResourceManager.GetString("Term_Email_Email", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Term_Email_Name
        {
            get { return ResourceManager.GetString("Term_Email_Name", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Request code.
        /// </summary>
        public static string Term_Email_RequestCode
        {
            get { return ResourceManager.GetString("Term_Email_RequestCode", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Street.
        /// </summary>
        public static string Term_Email_Street
        {
            get { return ResourceManager.GetString("Term_Email_Street", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Town.
        /// </summary>
        public static string Term_Email_Town
        {
            get { return ResourceManager.GetString("Term_Email_Town", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to User ID.
        /// </summary>
        public static string Term_Email_UserID
        {
            get { return ResourceManager.GetString("Term_Email_UserID", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thank you for registering.{0}{1} is activated..
        /// </summary>
        public static string ThankYouForRegistering
        {
            get { return ResourceManager.GetString("ThankYouForRegistering", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thank you for your registration with the plus key.{0}{1} is activated..
        /// </summary>
        public static string ThankYourForRegistrationPlusKey
        {
            get { return ResourceManager.GetString("ThankYourForRegistrationPlusKey", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Software registration.
        /// </summary>
        public static string Title
        {
            get { return ResourceManager.GetString("Title", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Request the authorisation code online.
        /// </summary>
        public static string ToolTip_btnRequestOnline
        {
            get { return ResourceManager.GetString("ToolTip_btnRequestOnline", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to User ID.
        /// </summary>
        public static string UserID
        {
            get { return ResourceManager.GetString("UserID", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your contact data for requesting an authorisation code.
        /// </summary>
        public static string YourContactDataForRequestingAnAuthorisationCode
        {
            get { return ResourceManager.GetString("YourContactDataForRequestingAnAuthorisationCode", Culture); }
        }
    }
}
