using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using FentaVan.WPF.Controls;
using SellaVia;
using SellaVia.Data;
using SellaVia.ExceptionHandling;
using SellaVia.Kernel;
using SellaVia.Log;
using SellaVia.SoftReg;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel;
using VALDEZO.Windows.Commands;
using System.Windows.Controls;
using Citrix_TerminalServer_Config;
using System.ComponentModel;

namespace VALDEZO.Windows
{
    /// <summary>
    /// Application entry class: Main runs the startup sequence, then Run starts the WPF message
    /// loop once the splash screen allows it.
    /// </summary>
    public class Program : Application, IMain
    {
        /// <summary>
        /// Startup program ID
        /// </summary>
        private const string _programID = "EC0";

        /// <summary>
        /// Generation key for SoftReg-Module
        /// </summary>
        private const string _genKey = "GEN_KEY_PLACEHOLDER";

        /// <summary>
        /// Name of the shared configuration file looked up next to the executable when the runtime
        /// environment is not "Local".
        /// </summary>
        private static string _ConfigFileName = "Dalnono_config.cfg";

        private static cConfigData _Data;

        /// <summary>
        /// Enry point
        /// </summary>
        /// <param name="args"></param>
        public void Main(string[] args)
        {
            // setup the exception trap
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Waitwindow initialize
            var waitWindowHelper = new WaitWindowHelper<WaitWindow>();
            // The wait window is only shown outside CENPlus mode, since in that mode no splash
            // screen follows to close it.
            waitWindowHelper.Show(ProgramProperties.ProgramMode != EProgramMode.CENPlus);

            MainWindow mainWindow;

            // Load settings E.g. SaveWindowPosition ...
            if (Environments.GetTypeOfRuntimeEnvironment().Equals("Local"))
            {
                // Local mode loads settings from the default location, passing an empty path.
                if (ProgramProperties.StartWithSettings == true)
                {
                    Setting.Load(string.Empty, "Default");
                }
                // The registration is checked at every start; no start switch leaves it out.
                SRFactory.SoftReg(_programID, _genKey);
                // for local mode database files are located in the same directory as the directory of exe-file
                ProgramProperties.DatabaseDirectory = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
            }
            else
            {
                // Shared configuration path: the file next to the executable is used if present and
                // the copy is registered; otherwise the admin dialog, which writes the file only for
                // a registered copy, is shown, and the program ends unless it returns OK.
                var currentPath = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
                var _CFGPathFile = string.Empty;
                if (System.IO.File.Exists(Path.Combine(currentPath, _ConfigFileName)) && SRFactory.SoftReg(_programID, _genKey).CheckFromSettings())
                {
                    _CFGPathFile = Path.Combine(currentPath, _ConfigFileName);
                }
                else
                {
                    using (var _dialog = new frmAdminConfigCustomDialog(_programID, _genKey, System.IO.File.Exists(Path.Combine(currentPath, _ConfigFileName))))
                    {
                        _dialog.ShowDialog();
                        if (_dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            _CFGPathFile = Path.Combine(currentPath, _ConfigFileName);
                        }
                        else
                        {
                            Environment.Exit(0);
                        }
                    }
                    
                }

                if (_CFGPathFile != string.Empty)
                {
                    try
                    {
                        _Data = (cConfigData)cXML_Serializer.XMLDeSerialize<cConfigData>(_CFGPathFile);
                        // A null result from deserialization ends the process with exit code 0, so
                        // nothing after this runs with missing configuration.
                        if (_Data == null)
                        {
                            System.Windows.MessageBox.Show(string.Format("The configuration file in the application directory could not be read. This file should not be write protected. Please ask your system administrator", Environment.NewLine), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            Environment.Exit(0);
                        }

                        if (ProgramProperties.StartWithSettings == true)
                        {
                            // Per-user settings live in the configured user folder, e.g. a short
                            // name "VALDEZO" gives "VALDEZO.cfg" there.
                            var _cfgFile = Path.Combine(_Data.Path_ConfigFileUser, $"{ProgramProperties.ApplicationNameShort}.cfg");
                            Setting.Load(_cfgFile, "Default");
                        }
                        // Databases are copied into the user folder before DatabaseDirectory
                        // points at it.
                        Environments.CopyDatabases(_Data.Path_ConfigFileUser);
                        ProgramProperties.DatabaseDirectory = _Data.Path_ConfigFileUser;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading the configuration or copying databases ends
                        // the process rather than starting with partial state.
                        MessageBox.Show($"Access to Citrix configuration file failed:\n{ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                }
            }

            // Initialize AEC Service Component
            if (ProgramProperties.ProgramMode == EProgramMode.CENPlus || ProgramProperties.ProgramMode == EProgramMode.MB)
            {
                // Initialize AEC
                ImbAECService aecService = ApplicationServices.getService<ImbAECService>();
                // In CENPlus and MB mode the service receives the command-line arguments (the
                // exchange file that the main window loads and saves) and supplies the culture.
                aecService.Init(args);

                // Change culture
                CommandProvider.cmdCultureChange.Execute(aecService.Culture);
            }
            
            // The services load before the main window: its input area reads the commands of
            // CommandProvider, whose constructors look the services up.
            ApplicationServices.getService<IApplicationService>();

            // Create main window
            mainWindow = new MainWindow();

            // Change culture
            var currentCulture = new System.Globalization.
                CultureInfo(Setting.GetValue<string>("Culture", "CurrentCulture", string.Empty));
            
            // The stored culture is applied after the main window exists; an empty setting yields
            // the invariant culture.
            if (CommandProvider.cmdCultureChange.CanExecute(currentCulture))
            {   
                CommandProvider.cmdCultureChange.Execute(currentCulture);
            }

            // Displays main splash-screen window only if CEN Plus is not active
            SplashScreenWindow splash = null;
            // splash stays null in CENPlus mode; the check below tests the mode first so Aborted
            // is never read on null.
            if (ProgramProperties.ProgramMode != EProgramMode.CENPlus)
            {
                splash = new SplashScreenWindow();
                // Close WaitWindow if waitwindow is running
                if (waitWindowHelper.IsRunning) 
                    waitWindowHelper.Close();
                splash.ShowDialog();
            }

            if (ProgramProperties.ProgramMode == EProgramMode.CENPlus || !splash.Aborted)
            {
                mainWindow.Show();
                // Run blocks until the application shuts down; if the splash was aborted, Main
                // returns without a message loop.
                Run();
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Select all text from a TextBox that gets the focus using keyboard or left mouse button (no right mouse button)
            EventManager.RegisterClassHandler(typeof(System.Windows.Controls.TextBox), TextBox.GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus));

            // Global error treatment
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

            base.OnStartup(e);
        }

        /// <summary>
        /// Last-chance handler: the exception details are written as XML to the user's Personal
        /// folder for error reports.
        /// </summary>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // add data to the exception data collection
            AddDataToException(e.ExceptionObject as Exception);

            var ex = new ExceptionInfo(e.ExceptionObject as Exception);
            var fileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + $@"\{ProgramProperties.ApplicationNameShort} - ExceptionInfo.xml";
            ex.Save(fileName);
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox).SelectAll();
        }

        /// <summary>
        /// UI-thread exceptions first try to save a restoration state; a failure there is swallowed
        /// so the error dialog still appears.
        /// </summary>
        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                ApplicationServices.getService<IDataElementService>().Root.SaveRestoration();
            }
            catch
            {
            }

            // add data to the exception data collection
            AddDataToException(e.Exception);

            var _frmInfo = new frmExceptionInfo(new ExceptionInfo(e.Exception))
            {
                UnhandledException = true,
                ShowAppRestartCheckBox = true,
                ShowReportErrorLabel = true,
                ShowDebugButton = true,
            };
            _frmInfo.ShowDialog();
        }

        /// <summary>
        /// Adds the stack log and the current model position to the exception data; any failure is
        /// ignored so reporting never throws, including a duplicate key on a second call.
        /// </summary>
        private void AddDataToException(Exception ex)
        {
            try
            {
                ex.Data.Add("Stack", Logger.CurrentStackCustomizedLog());

                var position = ApplicationServices.getService<IDataElementService>().Root.GetDataXML((ApplicationServices.getService<IViewController>()).Model as IDataXMLValues);
                var xdoc = new System.Xml.Linq.XDocument();
                // XElement.Parse throws on invalid XML, which skips the "Position" entry.
                xdoc.Add(System.Xml.Linq.XElement.Parse(position));

                ex.Data.Add("Position", xdoc.ToString(System.Xml.Linq.SaveOptions.DisableFormatting));
            }
            catch
            {
                // do nothing
            }
        }
    }
}
