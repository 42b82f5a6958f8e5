/*
 * Drives a software registration dialog: it shows how long the licence still runs and performs
 * online activation through a web service. The constructor gives the same registration object to
 * six tab view models and relays their culture, activation and update events. It then starts a
 * background connection check and loads or creates the user data files. After that it may show the
 * DSGVO dialog, checks for a plus key and sets the header text. An activation request goes from
 * the Activate command through Execute_ManuellRequest to BackgroundWorker_Request, whose completed
 * handler evaluates the answer and hands the authorisation code to the activation tab. State
 * shared with other classes lives in the GlobalEnvironment singleton.
 */
using SellaVia.WPF.Controlls;
using SellaVia.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using static SellaVia.Logging.Logging;

namespace SellaVia.SoftReg.Auto.ViewModels
{
	/// <summary>
	/// Exposes texts, visibilities and commands for the registration view, and reports the Start
	/// and Cancel buttons to its owner only through the OkStart and Canceling events.
	/// </summary>
	internal class RegistrationControlViewModel : BaseViewModel
	{
		#region Members

		private SellaVia.Logging.Logging _log = SellaVia.Logging.Logging.GetInstance();

		/// <summary>
		/// Singleton that carries state read and written elsewhere as well, such as
		/// CalledFromSplash, AuthoristaionCode, ActivatedWithPluskey and IsWithoutGracePeriod.
		/// </summary>
		private Class.GlobalEnvironment _GlobalEnvironment = Class.GlobalEnvironment.GetInstance();

		private IHDSoftReg _SoftReg;

		/// <summary>
		/// Set only when a third-party program name is given, through an as-cast, so it stays null
		/// if SoftReg does not implement IHDSoftReg3rdParty.
		/// </summary>
		private IHDSoftReg3rdParty _SoftRegEx;

		/// <summary>
		/// Both workers are created only after SoftReg has passed the null check in the
		/// constructor, so the request path depends on that check having succeeded.
		/// </summary>
		private BackgroundWorker BackgroundWorker_Request;
		private BackgroundWorker BackgroundWorker_Connection;

		private bool _SystemHasEmailClient;

		/// <summary>
		/// Filled from FindLanguage before any InitAutoSoftReg is constructed, because every
		/// construction receives this list.
		/// </summary>
		private List<string> _ListOfSatelliteAssemlies;

		private bool _UseTestServer;

		/// <summary>
		/// Created at most once by Initiate_AutoSoftReg; RequestWebservice copies the current
		/// request key into its UserData before each request.
		/// </summary>
		private Class.InitAutoSoftReg _AutoReg;

		private Class.DSGVO_Data _DataDSVGO;

		private Class.Connection _Connection;

		/// <summary>
		/// Written by RequestWebservice on the worker thread and read by the completed handler; it
		/// is only replaced when a request is actually built.
		/// </summary>
		private Class.Webrequest _req;

		/// <summary>
		/// Keeps the invalid-email message and edit dialog to one showing per instance, although
		/// IsEmailOk can run several times.
		/// </summary>
		private bool _DialogForInvalidEmailAdressWasShown;

		/// <summary>
		/// Day threshold in Set_HeaderText: a remaining term below this value gets the
		/// limited-period text, and a term at or above it gets the unlimited text.
		/// </summary>
		private const int _WarningLimitRemainingPeriod = 30;

		/// <summary>
		/// Raised only by the Cancel command; the owner decides what cancelling means.
		/// </summary>
		public event EventHandler Canceling;

		public event EventHandler OkStart;

		/// <summary>
		/// Re-raised from the activation tab's culture change so that listeners of this view model
		/// can reload their texts.
		/// </summary>
		public event EventHandler CurrentCultureChanged;

		#endregion Members

		/// <summary>
		/// The tab view models are created together with this instance; the parameterised
		/// constructor supplies their SoftReg and subscribes to their events.
		/// </summary>
		public ActivationTabViewModel ActivationTabContent { get; } = new ActivationTabViewModel();

		public ContactdataTabViewModel ContactdataTabContent { get; } = new ContactdataTabViewModel();

		public RequestviaWebTabViewModel RequestviaWebTabContent { get; } = new RequestviaWebTabViewModel();

		public RequestviaEMailTabViewModel RequestviaEMailTabContent { get; } = new RequestviaEMailTabViewModel();

		public AboutTabViewModel AboutTabContent { get; } = new AboutTabViewModel();

		public DebugTabViewModel DebugTabContent { get; } = new DebugTabViewModel();

		/// <summary>
		/// Creates the commands, so they exist even when the parameterised constructor, which
		/// chains here, returns early for a null SoftReg.
		/// </summary>
		public RegistrationControlViewModel()
		{
			DataPrivacyStatementButtonCommand = new DelegateCommand(DataPrivacyStatementButtonCommand_Execute);
			GDPRButtonCommand = new DelegateCommand(GDPRButtonCommand_Execute);
			StartButtonCommand = new DelegateCommand(StartButtonCommand_Execute);
			CancelButtonCommand = new DelegateCommand(CancelButtonCommand_Execute);

			ActivateButtonCommand = new DelegateCommand(ActivateButtonCommand_Execute);
		}

		/// <summary>
		/// The order of the steps below matters: the events are wired first, then the null check,
		/// then the workers, and the data checks come before the header text.
		/// </summary>
		public RegistrationControlViewModel(IHDSoftReg SoftReg, bool CallingFromSplash, bool UseTestServer = false,
			bool SystemHasEmailClient = true, bool NoGracePeriod = false, string ProgramName3rdParty = "") : this()
		{
			// Every tab receives SoftReg before the null check, so each tab also holds null when
			// initialisation stops early.
			DebugTabContent.SoftReg = SoftReg;
			RequestviaWebTabContent.SoftReg = SoftReg;
			ContactdataTabContent.SoftReg = SoftReg;
			ActivationTabContent.SoftReg = SoftReg;
			RequestviaEMailTabContent.SoftReg = SoftReg;

			// an event triggers when culture is changed
			ActivationTabContent.CurrentCultureChanged += (s, e) =>
			{
				Refresh();

				// remember to pass on this event to things contained in this view model
				CurrentCultureChanged?.Invoke(this, EventArgs.Empty);

				// Each tab reloads its own culture-dependent values after this view model has
				// refreshed.
				ActivationTabContent.Update();
				ContactdataTabContent.Update();
				RequestviaWebTabContent.Update();
				RequestviaEMailTabContent.Update();
				DebugTabContent.Update();
			};

			// Mirrors the activation tab's StartButton_IsEnabled into this view model, so the
			// Start button follows whatever that tab decides.
			ActivationTabContent.PropertyChanged += (s, e) =>
			{
				if (e.PropertyName.Equals("StartButton_IsEnabled"))
					StartButton_IsEnabled = ActivationTabContent.StartButton_IsEnabled;
			};

			ActivationTabContent.ActivatedChanged += (s, e) =>
			{
				Refresh();
			};

			// Any tab can request a full refresh; TabContent_DoUpdate raises PropertyChanged with
			// an empty name, so all bindings read their values again.
			ActivationTabContent.DoUpdate += TabContent_DoUpdate;
			ContactdataTabContent.DoUpdate += TabContent_DoUpdate;
			RequestviaWebTabContent.DoUpdate += TabContent_DoUpdate;
			RequestviaEMailTabContent.DoUpdate += TabContent_DoUpdate;
			DebugTabContent.DoUpdate += TabContent_DoUpdate;

			// A failure to open the log file is ignored, so the dialog still opens.
			try
			{
				_log.CreateOrOpenLogFile();
			}
			catch { }

			try
			{
				if (!string.IsNullOrEmpty(ProgramName3rdParty))
				{
					_SoftRegEx = SoftReg as IHDSoftReg3rdParty;
					_log.WriteLogEntry(string.Format("Initialisierung von IHDSoftReg3rdParty für {0}", ProgramName3rdParty), LogEntryType.Info_);
				}
			}
			catch (Exception ex)
			{
				_log.WriteLogEntry(string.Format("Initialisierung von IHDSoftReg3rdParty - {0}", ex.Message), LogEntryType.Exception_);
			}

			// With no SoftReg the constructor stops after the message. The workers, user data and
			// header text are never set up, and ExpirationDateValue and RemainingDaysValue then
			// return empty strings.
			if (SoftReg is null)
			{
				_log.WriteLogEntry(string.Format("frmRegistration.New() SoftReg is Null -  failed. Further processing is terminated here."), LogEntryType.Exception_);
				Class.MessageDisplay.Show("The Software Registration can't initialize." + Environment.NewLine + "Further processing is terminated here.", "SoftRegAuto.frmRegistration", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			BackgroundWorker_Request = new BackgroundWorker();
			BackgroundWorker_Request.DoWork += BackgroundWorker_Request_DoWork;
			BackgroundWorker_Request.RunWorkerCompleted += BackgroundWorker_Request_RunWorkerCompleted;
			BackgroundWorker_Request.WorkerReportsProgress = true;
			BackgroundWorker_Request.WorkerSupportsCancellation = true;

			BackgroundWorker_Connection = new BackgroundWorker();
			BackgroundWorker_Connection.DoWork += BackgroundWorker_Connection_DoWork;
			BackgroundWorker_Connection.RunWorkerCompleted += BackgroundWorker_Connection_RunWorkerCompleted;
			BackgroundWorker_Connection.WorkerReportsProgress = true;
			BackgroundWorker_Connection.WorkerSupportsCancellation = true;

			// The detection result is only stored in _SystemHasEmailClient and logged here.
			Class.DetectEmailClient _emailClient = new Class.DetectEmailClient();
			_SystemHasEmailClient = _emailClient.ClientFound;
			_log.WriteLogEntry(string.Format("System has Email Client = {0}", _SystemHasEmailClient), LogEntryType.Info_);
			if (_SystemHasEmailClient)
			{
				_log.WriteLogEntry("System Email Client: " + _emailClient.EmailClient, LogEntryType.Info_);
			}

			// The connection check runs in parallel with the rest of the constructor; its
			// completed handler later sets the online and offline visibilities.
			BackgroundWorker_Connection.RunWorkerAsync();

			// Must be set before Evaluate_AnswerFromWebservice runs, because that method uses it
			// in place of ProgramName as the request origin.
			_GlobalEnvironment.ProgramName3rdParty = ProgramName3rdParty;
			_ListOfSatelliteAssemlies = new Class.FindLanguage().Result;
			IsWithoutGracePeriod = NoGracePeriod;
			_UseTestServer = UseTestServer;
			_SoftReg = SoftReg;
			_GlobalEnvironment.CalledFromSplash = CallingFromSplash;
			// The Cancel button is shown only when the dialog is opened from the splash screen, or
			// later after a failed request without a network.
			CancelButtonVisibility = CallingFromSplash ? Visibility.Visible : Visibility.Collapsed;

			// CheckUserData must run before CheckDSGVOData and CheckPlusKey, because both read
			// _UserData and CheckPlusKey also uses the file name it sets.
			CheckUserDataEx();
			CheckUserData();
			CheckDSGVOData();
			CheckPlusKey();

			Initiate_AutoSoftReg();

			// Runs after IsWithoutGracePeriod has been assigned, because that flag overrides every
			// other header text.
			Set_HeaderText();

			Class.AccessFileSystem.Load();
		}

		/// <summary>
		/// An empty property name tells WPF that all properties have changed.
		/// </summary>
		private void TabContent_DoUpdate(object sender, EventArgs e)
		{
			firePropertyChanged(string.Empty);
		}

		public string BeamTitle
		{
			get
			{
				return Properties.Resources.Title;
			}
		}


		#region PropertyDataPrivacyStatementButton

		public string DataPrivacyStatementButtonText
		{
			get
			{
				return Properties.DsgvoResource.DataPrivacyStatement;
			}
		}

		public DelegateCommand DataPrivacyStatementButtonCommand { get; }

		#endregion PropertyDataPrivacyStatementButton

		#region PropertyGDPRButton

		public string GDPRButtonText
		{
			get
			{
				return Properties.DsgvoResource.GDPR;
			}
		}

		public DelegateCommand GDPRButtonCommand { get; }

		#endregion PropertyGDPRButton

		#region PropertyButtonCancel

		public string CancelButtonText
		{
			get
			{
				return Text.Cancel;
			}
		}

		public DelegateCommand CancelButtonCommand { get; }

		private Visibility cancelButtonVisibility;

		public Visibility CancelButtonVisibility
		{
			get
			{
				return cancelButtonVisibility;
			}
			set
			{
				cancelButtonVisibility = value;
				firePropertyChanged("CancelButtonVisibility");
			}
		}

		#endregion PropertyButtonCancel

		#region PropertyButtonResume

		public string StartButtonText
		{
			get
			{
				return "Start";
			}
		}

		public DelegateCommand StartButtonCommand { get; }

		private bool startButton_IsEnabled = false;

		public bool StartButton_IsEnabled
		{
			get
			{
				return startButton_IsEnabled;
			}
			set
			{
				startButton_IsEnabled = value;
				firePropertyChanged("StartButton_IsEnabled");
			}
		}
		#endregion PropertyButtonResume

		#region PropertyInfoTexts

		private string infoText = string.Empty;

		public string InfoText
		{
			get
			{
				return infoText;
			}
			set
			{
				infoText = value;
				firePropertyChanged("InfoText");
			}
		}

		private Brush infoBrush = Brushes.Black;

		public Brush InfoBrush
		{
			get
			{
				return infoBrush;
			}
			set
			{
				infoBrush = value;
				firePropertyChanged("InfoBrush");
			}
		}
		#endregion PropertyInfoTexts

		#region OnlineActivation

		public string RegistrationInfoHeader
		{
			get
			{
				return Properties.Resources.RegistrationInfo;
			}
		}

		public string PerformOnlineActivationHeader
		{
			get
			{
				return Properties.Resources.ToolTip_btnRequestOnline;
			}
		}

		#endregion OnlineActivation

		public string ExpirationDateText
		{
			get
			{
				return Properties.Resources.ExpirationDate;
			}
		}

		/// <summary>
		/// Formats the date in the current culture's short date pattern, so a culture change
		/// followed by Refresh shows it in the new format.
		/// </summary>
		public string ExpirationDateValue
		{
			get
			{
				if (_SoftReg is null)
				{
					return string.Empty;
				}
				return _SoftReg.ExpirationDate.ToShortDateString();
			}
		}

		#region PropertyRemainingDays

		public string RemainingDaysText
		{
			get
			{
				return Properties.Resources.RemainingDays;
			}
		}

		/// <summary>
		/// Shows the raw RemainingTerm, which can be zero or negative after expiry.
		/// </summary>
		public string RemainingDaysValue
		{
			get
			{
				if (_SoftReg is null)
				{
					return string.Empty;
				}

				return _SoftReg.RemainingTerm.ToString();
			}
		}
		#endregion PropertyRemainingDays

		public string ActivateButtonText
		{
			get { return Properties.Resources.OnlineActivation; }
		}

		private string activateButtonText = Properties.Resources.OnlineActivation;


		private bool activateButton_IsEnabled = true;

		public bool ActivateButton_IsEnabled
		{
			get
			{
				return activateButton_IsEnabled;
			}
			set
			{
				activateButton_IsEnabled = value;
				firePropertyChanged("ActivateButton_IsEnabled");
			}
		}

		private string activateButtonToolTip;
		public string ActivateButtonToolTip
		{
			get
			{
				return activateButtonToolTip;
			}
			set
			{
				activateButtonToolTip = value;
				firePropertyChanged("ActivateButtonToolTip");
			}
		}

		public DelegateCommand ActivateButtonCommand { get; }

		#region frmRegistration

		#region Tab-Header

		public string Tab_Activation_Header
		{
			get
			{
				return Properties.Resources.Activation;
			}
		}

		public string Tab_Contactdata_Language_Header
		{
			get
			{
				return Properties.Resources.ContactDataLanguage;
			}
		}

		public string Tab_Request_via_web_browser_Header
		{
			get
			{
				return Properties.Resources.RequestViaWebBrowser;
			}
		}

		public string Tab_Request_via_email_Header
		{
			get
			{
				return Properties.Resources.RequestViaEMailOrOffline;
			}
		}

		public string Tab_About_Header
		{
			get
			{
				return Properties.Resources.About;
			}
		}

		public string Tab_Debug_Header
		{
			get
			{
				return "Debug";
			}
		}

		/// <summary>
		/// Evaluated on each read, so the tab appears only while a debugger is attached when the
		/// binding is read.
		/// </summary>
		public Visibility Tab_Debug_Visibility
		{
			get
			{
				return Debugger.IsAttached ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		#endregion Tab-Header

		/// <summary>
		/// Starts Hidden and becomes Visible once the background connection check has completed.
		/// </summary>
		private Visibility onlineVisibility = Visibility.Hidden;

		public Visibility OnlineVisibility
		{
			get
			{
				return onlineVisibility;
			}
			set
			{
				onlineVisibility = value;
				firePropertyChanged("OnlineVisibility");
			}
		}

		#region PropertyOfflineVisibility

		/// <summary>
		/// Made visible by DisplayOnlineStatus_Result when the connection reports offline.
		/// </summary>
		private Visibility offlineVisibility = Visibility.Collapsed;

		public Visibility OfflineVisibility
		{
			get
			{
				return offlineVisibility;
			}
			set
			{
				offlineVisibility = value;
				firePropertyChanged("OfflineVisibility");
			}
		}

		#endregion PropertyOfflineVisibility

		/// <summary>
		/// ErrorVisibility and CheckVisibility are set by Evaluate_AnswerFromWebservice: success
		/// shows the check mark and failure shows the error mark.
		/// </summary>
		private Visibility errorVisibility = Visibility.Collapsed;

		public Visibility ErrorVisibility
		{
			get
			{
				return errorVisibility;
			}
			set
			{
				errorVisibility = value;
				firePropertyChanged("ErrorVisibility");
			}
		}

		private Visibility checkVisibility = Visibility.Hidden;

		public Visibility CheckVisibility
		{
			get
			{
				return checkVisibility;
			}
			set
			{
				checkVisibility = value;
				firePropertyChanged("CheckVisibility");
			}
		}

		/// <summary>
		/// Set to true just before the request worker starts and back to false in its completed
		/// handler or on a failed evaluation.
		/// </summary>
		private bool progressBarIsIndeterminate = false;

		public bool ProgressBarIsIndeterminate
		{
			get
			{
				return progressBarIsIndeterminate;
			}
			set
			{
				progressBarIsIndeterminate = value;
				firePropertyChanged("ProgressBarIsIndeterminate");
			}
		}

		string _FileName_UserRegDataEx;

		Class.UserDataEx _UserDataEx;

		string _FileName_UserRegData;

		Class.UserData _UserData;

		/// <summary>
		/// Limits the rebuild-and-reread recursion in CheckUserData to a single retry for each
		/// instance.
		/// </summary>
		bool _UserDataRebuildTried = false;

		bool _isEmailOk = false;

		/// <summary>
		/// Kept in GlobalEnvironment instead of a field, so other classes see the same
		/// no-grace-period flag.
		/// </summary>
		private Boolean IsWithoutGracePeriod
		{
			set
			{
				_GlobalEnvironment.IsWithoutGracePeriod = value;
			}
			get
			{
				return _GlobalEnvironment.IsWithoutGracePeriod;
			}
		}

		/// <summary>
		/// Runs on a worker thread, so RequestWebservice and everything it calls must not touch UI
		/// elements directly.
		/// </summary>
		private void BackgroundWorker_Request_DoWork(object sender, DoWorkEventArgs e)
		{
			_log.WriteLogEntry(string.Format("BackgroundWorker_Request.IsBusy = {0}", BackgroundWorker_Request.IsBusy), LogEntryType.Info_);

			_log.WriteLogEntry("Start web request", LogEntryType.Info_);

			RequestWebservice();
		}

		/// <summary>
		/// BackgroundWorker raises this event on the thread that started it, here the UI thread.
		/// There are three outcomes: no request object, an empty answer, or an answer that is
		/// evaluated. Only a successful evaluation enables Start and stops logging.
		/// </summary>
		private void BackgroundWorker_Request_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			bool webservicResult = false;

			ProgressBarIsIndeterminate = false;

			_log.WriteLogEntry("Web request backgoundworker completed", LogEntryType.Info_);

			if (_req is not null)
			{
				if (string.IsNullOrEmpty(_req.WebServiceAnswer))
				{
					_log.WriteLogEntry("Web service does not respond", LogEntryType.Error_);

					// Separates a service that gives no answer while a network exists from a
					// missing network. The latter disables Activate and shows Cancel so the user
					// can still leave the dialog.
					if (NetworkInterface.GetIsNetworkAvailable())
					{
						Class.MessageDisplay.Show(Class.Webrequest.MessageText_WebExeption,
							_GlobalEnvironment.ProgramName + " - " + Class.CommonData.MessageBoxCaption,
							MessageBoxButton.OK, MessageBoxImage.Information);
						webservicResult = false;

						_log.WriteLogEntry("The Web service does not respond.", LogEntryType.Error_);
						ActivateButton_IsEnabled = true;
						StartButton_IsEnabled = false;
					}
					else
					{
						Class.MessageDisplay.Show(string.Format(Properties.Resources.ApparentlyNoNetworkConnection, Environment.NewLine),
							_GlobalEnvironment.ProgramName + " - " + Class.CommonData.MessageBoxCaption,
							MessageBoxButton.OK, MessageBoxImage.Information);
						webservicResult = false;
						_log.WriteLogEntry("Apparently there is no network connection.", LogEntryType.Error_);
						ActivateButton_IsEnabled = false;
						CancelButtonVisibility = Visibility.Visible;
						StartButton_IsEnabled = false;
					}
				}
				else
				{
					// The evaluation shows its own messages on failure. On success the stored code
					// is overwritten by the serial extracted from the XML, which is empty if the
					// key does not validate.
					if (Evaluate_AnswerFromWebservice(_req.WebServiceAnswer))
					{
						_GlobalEnvironment.AuthoristaionCode = Evaluate_XML_Serial(_req.WebServiceAnswer);
						ActivationTabContent.AuthorisationCode = _GlobalEnvironment.AuthoristaionCode;

						ActivationTabContent.ProcessActivation(false);
						webservicResult = true;

						// The plus key is removed only after ProcessActivation has received the
						// new authorisation code.
						ActivationTabContent.RemovePlusKeyFromUserData();

						StartButton_IsEnabled = true;
					}
					else
					{
						_log.WriteLogEntry("The webservice is not responding. Cause is unknown.", LogEntryType.Error_);
						ActivateButton_IsEnabled = true;
						StartButton_IsEnabled = false;
					}
				}

				if (webservicResult)
				{
					_log.StopLogging();
					ActivateButton_IsEnabled = true;
				}
			}
			else
			{
				_log.WriteLogEntry("BackgroundWorker_Request_RunWorkerCompleted but req is nothing", LogEntryType.Error_);

				ActivateButton_IsEnabled = true;
				StartButton_IsEnabled = false;
			}

			// Refresh runs on every outcome; after a successful activation the remaining term and
			// therefore the header text may have changed.
			Refresh();
		}

		/// <summary>
		/// Evaluate the answer of the Webservice
		/// </summary>
		/// <param name="Result">
		/// The Answer of the Webservice, evaluated in BackgroundWorker_Request_RunWorkerCompleted
		/// </param>
		/// <returns></returns>
		private bool Evaluate_AnswerFromWebservice(String Result)
		{
			bool _Success;

			string Origin = _GlobalEnvironment.ProgramName;
			if (!string.IsNullOrEmpty(_GlobalEnvironment.ProgramName3rdParty))
			{
				Origin = _GlobalEnvironment.ProgramName3rdParty;
			}
			// ErrorHandling receives the raw answer, the origin (the third-party name if one is
			// set, otherwise ProgramName) and this assembly's version. Its Success and Result
			// decide everything below.
			Class.ErrorHandling errorHandling = new Class.ErrorHandling(Result, Origin, this.GetType().Assembly.GetName().Version.ToString());
			if (errorHandling.Success)
			{
				_GlobalEnvironment.AuthoristaionCode = errorHandling.Result;
				ErrorVisibility = Visibility.Hidden;
				CheckVisibility = Visibility.Visible;
				_log.WriteLogEntry("Webrequest successed", LogEntryType.Info_);
			}
			else
			{
				ProgressBarIsIndeterminate = false;
				CheckVisibility = Visibility.Hidden;
				ErrorVisibility = Visibility.Visible;
				_log.WriteLogEntry("Webrequest failed " + errorHandling.Result, LogEntryType.Error_);

				// An empty Result gets a generic message with the raw answer appended; an inactive
				// version gets a warning icon; any other failure shows Result with an error icon.
				if (string.IsNullOrEmpty(errorHandling.Result))
				{
					Class.MessageDisplay.Show(Properties.Resources.Msg_Error_WebSeviceRespondNull +
					   Environment.NewLine + Environment.NewLine + Result, Properties.Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
				}
				else if (errorHandling.VersionIsNotActiv == true)
				{
					Class.MessageDisplay.Show(errorHandling.Result.ToString(), Properties.Resources.MsgBox_Caption,
						MessageBoxButton.OK, MessageBoxImage.Exclamation);
				}
				else
				{
					Class.MessageDisplay.Show(errorHandling.Result.ToString(),
						Properties.Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
			_Success = errorHandling.Success;
			return _Success;
		}

		/// <summary>
		/// Parses the answer as XML and takes the inner XML of the root element, so an answer
		/// shaped like &lt;a&gt;X&lt;/a&gt; yields X. The text is returned only if TestAnswerKey
		/// accepts it, otherwise an empty string. A parse error is logged.
		/// </summary>
		private string Evaluate_XML_Serial(string AnswerFromWebservice_XML)
		{
			string _SerialString;
			XmlDocument xml = new XmlDocument();

			try
			{
				xml.LoadXml(AnswerFromWebservice_XML);
			}
			catch (Exception ex) { _log.WriteLogEntry("Evaluate XML Serial from webservice answer: " + ex.Message, LogEntryType.Error_); }

			_SerialString = xml.DocumentElement.InnerXml;
			if (Class.ValidatingRegEx.TestAnswerKey(_SerialString))
			{
				return _SerialString;
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Only constructs the Connection object off the UI thread; its IsOnline value is read
		/// later by the completed handler and by Execute_ManuellRequest.
		/// </summary>
		private void BackgroundWorker_Connection_DoWork(object sender, DoWorkEventArgs e)
		{
			_Connection = new Class.Connection();
		}

		private void BackgroundWorker_Connection_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			DisplayOnlineStatus_Result();
		}

		/// <summary>
		/// OnlineVisibility is always set to Visible here. If DoWork threw and _Connection is null,
		/// the offline panel and FlagEmailOnlineStatus are left unchanged.
		/// </summary>
		private void DisplayOnlineStatus_Result()
		{
			OnlineVisibility = Visibility.Visible;
			if (_Connection is not null)
			{
				if (_Connection.IsOnline == false)
				{
					var TimeElapsed = _Connection.NetWorkStatus;
					OfflineVisibility = Visibility.Visible;
					_GlobalEnvironment.FlagEmailOnlineStatus = false;
				}
				else
				{
					OfflineVisibility = Visibility.Collapsed;
					_GlobalEnvironment.FlagEmailOnlineStatus = true;
				}
			}
		}

		/// <summary>
		/// Runs on the request worker's thread. A request is built only when user data exists and
		/// HandleDSGVO allows registration; otherwise no request is sent and _req keeps its
		/// previous value for the completed handler.
		/// </summary>
		private void RequestWebservice()
		{
			if (_AutoReg is null)
			{
				Initiate_AutoSoftReg();
			}
			_AutoReg.UserData.RequestCode = _SoftReg.Requestkey;

			if (_UserData is not null && Class.HandleDSGVO.IsRegistrationAllowed())
			{
				Class.BuildWebRequest br = new Class.BuildWebRequest(_AutoReg.UserData);

				string _PreData = br.RequestData;

				// Construction of Webrequest is what sends the request here; its answer is read
				// later through WebServiceAnswer.
				_req = new Class.Webrequest(_PreData, 6000);

				_log.WriteLogEntry("Webrequest executed with Agent = " + Class.GlobalEnvironment.GetInstance().Agent, LogEntryType.Info_);

				// The submission time is recorded only after the request object has been created.
				WriteTimeStampSubmittedToDalnonoDSGVO();
			}
			else
			{
				if (Debugger.IsAttached)
				{
					Debugger.Break();
				}
			}
		}

		/// <summary>
		/// Lets write a timestamo SubmittedToDalnono in to the external DSGVO-File.
		/// </summary>
		private void WriteTimeStampSubmittedToDalnonoDSGVO()
		{
			// If consent was not given in the loaded data, that data is used directly. Otherwise
			// the DSGVO data is read again from HandleDSGVO before the timestamp is set.
			if (_DataDSVGO is not null && !_DataDSVGO.IsConsentRegistration)
			{
				SetTimeStampDSGVOSubmittedToDalnono();
			}
			else
			{
				Class.HandleDSGVO.GetInstance().Read_DSGVO_Data();
				_DataDSVGO = Class.HandleDSGVO.GetInstance().DataDSGVO;
				SetTimeStampDSGVOSubmittedToDalnono();
			}
		}

		/// <summary>
		/// Sets the TimeStamp of all necassary variables in the class <see cref="Class.HandleDSGVO"/> to store it physically.
		/// </summary>
		private void SetTimeStampDSGVOSubmittedToDalnono()
		{
			// _DataDSVGO must not be null here; the current local time and the sent flag are
			// persisted through the HandleDSGVO singleton.
			_DataDSVGO.TimeStampLastSendingToDalnono = DateTime.Now;
			_DataDSVGO.HasBeenSentToDalnono = true;
			Class.HandleDSGVO.GetInstance().Write_DSGVO_Data();
			_log.WriteLogEntry(string.Format("Set DSGVO Timestamp Send to DALNONO {0}", _DataDSVGO.TimeStampLastSendingToDalnono), LogEntryType.Info_);
		}

		/// <summary>
		/// Activation starts only when the dialog came from the splash screen, automatic activation
		/// is allowed, UserDataEx was loaded and RemainingTerm is at most LimitDaysUserDefined.
		/// With a limit of 14 days and a prompt requested, 10 remaining days asks the user first,
		/// while 2 days activates without asking.
		/// </summary>
		public void AutomaticRegistration()
		{
			if (_GlobalEnvironment.CalledFromSplash)
			{
				if (_SoftReg is not null)
				{
					if (_SoftReg.IsAutomaticActivationAllowed)
					{
						if (_UserDataEx is not null)
						{
							if (_SoftReg.RemainingTerm <= _UserDataEx.LimitDaysUserDefined)
							{
								if (_UserDataEx.PromtUserBeforeCheck == true)
								{
									if (_SoftReg.RemainingTerm > 3)
									{
										System.Windows.Forms.DialogResult _Result = System.Windows.Forms.MessageBox
											.Show(string.Format(Properties.Resources.Msg_QuestionRenewTimeLimit, Environment.NewLine, _SoftReg.RemainingTerm),
													Properties.Resources.Msg_Title_CeckRemaingDays,
													System.Windows.Forms.MessageBoxButtons.YesNo,
													System.Windows.Forms.MessageBoxIcon.Question,
													System.Windows.Forms.MessageBoxDefaultButton.Button1);
										switch (_Result)
										{
											case System.Windows.Forms.DialogResult.Yes:
												ActivateButtonCommand_Execute(null);
												return;

											case System.Windows.Forms.DialogResult.No:
												return;

											default:
												if (Debugger.IsAttached)
													Debugger.Break();

												break;
										}
									}
									else
									{
										ActivateButtonCommand_Execute(null);
										return;
									}
									// This call runs only when the dialog returned neither Yes nor
									// No. ActivateButtonCommand_Execute skips a second run only
									// while IsRequestingWebservice is set.
									ActivateButtonCommand_Execute(null);
								}
								else //No permission for check
								{
									// This repeats the outer condition, which already holds at
									// this point, so this branch activates without a prompt.
									if (_SoftReg.RemainingTerm <= _UserDataEx.LimitDaysUserDefined)
									{
										ActivateButtonCommand_Execute(null);
									}
									else
									{
										return;
									}
								}
							}
							else
							{ return; }
						}
						else
						{ return; }
					}
					else
					{ return; }
				}
			}
			else //Not Called From Splash
			{ }
		}

		#region Methods

		/// <summary>
		/// Called from the constructor and again from RequestWebservice, so only the first call
		/// creates the object, with the test-server flag given to the constructor.
		/// </summary>
		private void Initiate_AutoSoftReg()
		{
			if (_AutoReg is null)
			{
				_AutoReg = new Class.InitAutoSoftReg(_SoftReg, _GlobalEnvironment.ProgramName, _ListOfSatelliteAssemlies, _UseTestServer, false);
			}
		}

		/// <summary>
		/// Check for an existing file with UserDataEx.  If so the object will be restored.
		/// </summary>
		private void CheckUserDataEx()
		{
			_FileName_UserRegDataEx = Class.HandleUserData.GetFileName_UserRegDatEx();
			if (File.Exists(_FileName_UserRegDataEx))
			{
				try
				{
					_UserDataEx = (Class.UserDataEx)Class.HandleUserData.XMLDeSerialize<Class.UserDataEx>(_FileName_UserRegDataEx, out _);
				}
				catch (Exception)
				{
					if (Debugger.IsAttached)
					{
						Debugger.Break();
					}
				}
			}
			else
			{
				_UserDataEx = new Class.UserDataEx();
				Class.HandleUserData.XMLSerialize(_UserDataEx, Class.HandleUserData.GetFileName_UserRegDatEx());
			}

			if ( _UserDataEx is not null )
			{
				ActivationTabContent.UserDataEx = _UserDataEx;
				RequestviaEMailTabContent.UserDataEx = _UserDataEx;
			}
				
		}

		/// <summary>
		/// Check for an existing file with UserData.  If so the object will be restored.
		/// </summary>
		private void CheckUserData()
		{
			_FileName_UserRegData = Class.HandleUserData.GetFileName_UserReg_Dat();
			if (File.Exists(_FileName_UserRegData))
			{
				try
				{
					_UserData = (Class.UserData)Class.HandleUserData.XMLDeSerialize<Class.UserData>(_FileName_UserRegData, out _);
				}
				catch (Exception) { }

				// If the file exists but yields no object, it is deleted, rebuilt by
				// InitAutoSoftReg and read again by recursion. The recursion runs at most once per
				// instance, so a rebuild that keeps failing does not repeat.
				if (_UserData is not null)
				{
					ActivationTabContent.UserData = _UserData;
					ContactdataTabContent.UserData = _UserData;
					RequestviaEMailTabContent.UserData = _UserData;
					RequestviaWebTabContent.UserData = _UserData;
				}
				else
				{
					_log.WriteLogEntry("UserRegData file exists but the object is null", LogEntryType.Error_);
					Class.MessageDisplay.Show(string.Format(Properties.Resources.Msg_UserDataFailedToRead, Environment.NewLine, Properties.Resources.Email_SoftwareRegistration_DE) , Properties.Resources.MsgBox_Caption + " - CheckUserData", MessageBoxButton.OK, MessageBoxImage.Error);
					File.Delete(_FileName_UserRegData);
					// The new InitAutoSoftReg instance is discarded; only the side effects of its
					// construction are used before the file is read again.
					_ = new Class.InitAutoSoftReg(_SoftReg, _GlobalEnvironment.ProgramName, _ListOfSatelliteAssemlies, false, false);
					if (!_UserDataRebuildTried)
					{
						_UserDataRebuildTried = true;
						CheckUserData();
					}
				}
				IsEmailOk();
			}
			else
			{
				_ = new Class.InitAutoSoftReg(_SoftReg, _GlobalEnvironment.ProgramName, _ListOfSatelliteAssemlies, false, false);
				if (!_UserDataRebuildTried)
				{
					_UserDataRebuildTried = true;
					CheckUserData();
				}
			}
		}

		/// <summary>
		/// Check for an existing file with DSGVOData.  If so the object will be restored.
		/// </summary>
		private void CheckDSGVOData()
		{
			_log.WriteLogEntry("frmRegistration.CheckDSGVOData", LogEntryType.Info_);

			try
			{
				Class.HandleDSGVO.GetInstance().Read_DSGVO_Data();
				_DataDSVGO = Class.HandleDSGVO.GetInstance().DataDSGVO;
			}
			catch (Exception ex)
			{ _log.WriteLogEntry("CheckDSGVOData: GetInstance failed with " + ex.Message, LogEntryType.Exception_); }

			if (_DataDSVGO is not null && !_DataDSVGO.IsDSGVOFormClosedViaAcceptedButton)
			{
				bool _DialogResult = false;
				try
				{
					DsgvoWindow DsgvoWindow = new DsgvoWindow
					{
						DataContext = new DsgvoViewModel()
						{
							DsgvoData = _DataDSVGO
						}
					};

					if (DsgvoWindow.ShowDialog() == true)
					{
						Class.HandleDSGVO.GetInstance().Write_DSGVO_Data();
					}
				}
				catch (Exception ex)
				{ _log.WriteLogEntry("CheckDSGVOData: Show dialog frmDSGVO " + ex.Message, LogEntryType.Exception_); }

				_log.WriteLogEntry(string.Format("CheckDSGVOData: Show dialog frmDSGVO finished with Result {0}", _DialogResult), LogEntryType.Info_);

				if (_UserData is not null)
				{
					// The agent from GlobalEnvironment is copied into the user data only on the
					// path where the dialog was offered.
					_UserData.Agent = _GlobalEnvironment.Agent;
				}
			}
			else
			{
				_log.WriteLogEntry("CheckDSGVOData: No need to show the frmDSGVO", LogEntryType.Info_);
			}
		}

		/// <summary>
		/// This method determines if a valid PlusKey in the UserData is present.
		/// </summary>
		private void CheckPlusKey()
		{
			bool _Result = false;

			if ((_UserData is not null) && !string.IsNullOrEmpty(_SoftReg.Requestkey))
			{
				var _checkPulsKey = new Class.HandlePlusKey(_UserData, _SoftReg.Requestkey, _FileName_UserRegData);

				if (_checkPulsKey.DataOk)
				{
					if (_checkPulsKey.HasKey())
					{
						_GlobalEnvironment.ActivatedWithPluskey = true;
						_Result = true;
					}
				}

				if (_Result == false)
				{
					_GlobalEnvironment.ActivatedWithPluskey = false;
				}
			}
		}

		/// <summary>
		/// Returns false without a message when there is no user data. An empty or regex-rejected
		/// address sets _isEmailOk to false and triggers the one-time edit prompt.
		/// </summary>
		private bool IsEmailOk()
		{
			if (_UserData is not null)
			{
				if (string.IsNullOrEmpty(_UserData.Email))
				{
					_isEmailOk = false;
					Message_EmailAddressFailed();
				}
				else if (Class.ValidatingRegEx.TestEmail(_UserData.Email) == true)
				{
					_isEmailOk = true;
				}
				else
				{
					_isEmailOk = false;
					Message_EmailAddressFailed();
				}
			}
			else
			{
				return false;
			}
			return _isEmailOk;
		}

		private void Message_EmailAddressFailed()
		{
			if (_DialogForInvalidEmailAdressWasShown == false)
			{
				Class.MessageDisplay.Show(string.Format(Properties.Resources.Msg_PleaseEnterE_MailAddress, Environment.NewLine),
								_GlobalEnvironment.ProgramName + "  " + Properties.Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);

				// The edit dialog is shown before the flag is set, so the flag only takes effect
				// once the dialog has closed.
				Show_Edit_UserData();
				_DialogForInvalidEmailAdressWasShown = true;
			}
		}

		/// <summary>
		/// Runs on the UI thread after Activate has disabled its button. Each early exit below
		/// re-enables the button.
		/// </summary>
		private void Execute_ManuellRequest()
		{
			if (_Connection is null)
			{
				_Connection = new Class.Connection();
			}

			ActivateButtonToolTip = string.Empty;

			// Waits on the calling thread while the request worker is busy or the connection is
			// offline, with up to 11 checks of 250 ms, so at most about 2.75 seconds. It then
			// continues whatever the state.
			for (int i = 0; i <= 10; i++)
			{
				if (BackgroundWorker_Request.IsBusy == true || _Connection.IsOnline == false)
				{ System.Threading.Thread.Sleep(250); }
				else if ((BackgroundWorker_Request.IsBusy == false) && (_Connection.IsOnline == true))
				{
					break;
				}
			}
			ActivateButtonToolTip = Properties.Resources.ToolTip_btnRequestOnline;

			// After a plus-key activation the user must confirm a new online request; No is the
			// default answer and ends here.
			if (_GlobalEnvironment.ActivatedWithPluskey)
			{
				if (Class.MessageDisplay.Show(string.Format(Properties.Resources.Msg_Info_ProgramWasActivatedWithPlusKey,
					Environment.NewLine, Properties.Resources.Msg_Question_WantRequestNewCodeOnline),
					Properties.Resources.MsgBox_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
				{
					ActivateButton_IsEnabled = true;
					return;
				}
			}

			// Without registration consent the request stops here. The Activate button is
			// enabled again in that case.
			if (_DataDSVGO is not null)
			{
				if (_DataDSVGO.IsConsentRegistration)
				{ }
				else
				{
					Class.HandleDSGVO.Msg_NoRegistrationWithoutConsent();
					ActivateButton_IsEnabled = true;
					return;
				}
			}

			if (_UserData is not null)
			{
				// Both a valid email and a GUID are required; if either is missing the user data
				// dialog opens instead of a request.
				if (IsEmailOk() && !string.IsNullOrEmpty(_UserData.GUID))
				{
					if (BackgroundWorker_Request.IsBusy)
					{ }
					else
					{
						ProgressBarIsIndeterminate = true;
						StartOnlineRequestToWebservice();
					}
				}
				else
				{
					Show_Edit_UserData();
					ActivateButton_IsEnabled = true;
				}
			}
		}

		/// <summary>
		/// BackgroundWorker throws if RunWorkerAsync is called while it is still busy, so a second
		/// start is skipped.
		/// </summary>
		private void StartOnlineRequestToWebservice()
		{
			if (!BackgroundWorker_Request.IsBusy)
			{
				BackgroundWorker_Request.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Show the dialog where the user data can be edited
		/// </summary>
		private void Show_Edit_UserData( )
		{
			Class.DialogHelper.ShowDialog(_UserData);
		}

		/// <summary>
		/// Sets the info text and its colour depending on the remaining days.
		/// </summary>
		private void Set_HeaderText()
		{
			int TimeSpan = _SoftReg.RemainingTerm;

			_log.WriteLogEntry(string.Format("Remaing days {0}", _SoftReg.RemainingTerm), LogEntryType.Info_);

			if (IsWithoutGracePeriod)
			{
				InfoText = string.Format(SellaVia.SoftReg.Auto.Properties.Resources.PleaseNoteX0InstallationProcedureWithNoGracePeriod,	Environment.NewLine, Class.CommonData.PackageNameForInstallation);
				InfoBrush = Brushes.Red;
			}
			else if (TimeSpan <= 0) // normal Expiration
			{
				InfoText = Properties.Resources.Info_IsExpiredNeedOfActivation;
				InfoBrush = Brushes.Red;
				StartButton_IsEnabled = false;
			}
			else if ((TimeSpan >= 0) && (TimeSpan <= 3))
			{
				InfoText = string.Format(Properties.Resources.Info_RuningWithGracePeriod, _SoftReg.RemainingTerm);
				InfoBrush = Brushes.Black;
				StartButton_IsEnabled = true;
			}
			else if (TimeSpan < _WarningLimitRemainingPeriod)
			{
				InfoText = string.Format(Properties.Resources.Info_RuningLimitedTimePeriod, TimeSpan);
				InfoBrush = Brushes.Black;
				StartButton_IsEnabled = true;
			}
			else //activated
			{
				InfoText = Properties.Resources.Info_RuningWithoutLimitations;
				InfoBrush = Brushes.Black;
			}
		}

		/// <summary>
		/// Refresh the whole view.
		/// </summary>
		private void Refresh()
		{
			Set_HeaderText();
			firePropertyChanged(string.Empty);
		}

		#endregion Methods

		#region Eventhandler

		/// <summary>
		/// A running web service request blocks new clicks; the button is disabled before the
		/// manual request begins.
		/// </summary>
		private void ActivateButtonCommand_Execute(object parameter)
		{
			if (!_GlobalEnvironment.IsRequestingWebservice)
			{
				ActivateButton_IsEnabled = false;
				Execute_ManuellRequest();
			}
		}

		private void DataPrivacyStatementButtonCommand_Execute(object parameter)
		{
			Class.DataPrivacyHelper dph = new();
			dph.Show();
		}

		/// <summary>
		/// Unlike CheckDSGVOData, this always reads fresh data and shows the dialog regardless of
		/// earlier acceptance, and it saves only when the dialog returns true.
		/// </summary>
		private void GDPRButtonCommand_Execute(object parameter)
		{
			Class.HandleDSGVO gdpr = Class.HandleDSGVO.GetInstance();

			gdpr.Read_DSGVO_Data();

			DsgvoWindow DsgvoWindow = new DsgvoWindow
			{
				DataContext = new DsgvoViewModel()
				{
					DsgvoData = gdpr.DataDSGVO
				}
			};

			if (DsgvoWindow.ShowDialog() == true)
			{
				gdpr.Write_DSGVO_Data();
			}
		}

		private void CancelButtonCommand_Execute(object parameter)
		{
			Canceling?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Start only raises OkStart; what happens next is up to the owner.
		/// </summary>
		private void StartButtonCommand_Execute(object parameter)
		{
			OkStart?.Invoke(this, EventArgs.Empty);
		}

		#endregion Eventhandler

		#endregion frmRegistration
	}
}
