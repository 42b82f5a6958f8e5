using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using VALDEZO.ViewModel;
using VALDEZO.Windows.Commands;
using SellaVia;
using System.Text.RegularExpressions;
using SellaVia.SoftReg.Auto;
using SellaVia.SoftReg;
using System.Windows.Controls;
using System.Windows.Input;

namespace VALDEZO.Windows
{
    /// <summary>
    /// Interaction logic for SplashScreenWindow.xaml
    /// </summary>
    public partial class SplashScreenWindow : Window
    {
        /// <summary>
        /// Splash screen: shows title and version, language choice, and the registration control
        /// when needed.
        /// </summary>
        SplashScreenViewModel m_viewModel;

        /// <summary>
        /// localEnvironment indicates, whether the application runs in the local runtime environment
        /// </summary>
        private bool localEnvironment = Environments.GetTypeOfRuntimeEnvironment().Equals("Local");

        /// <summary>
        /// Indicates whether abort if sandbox dialog has been used (VALDEZO will be terminate)
        /// </summary>
        private bool aborted = true;

        public SplashScreenWindow()
        {
            InitializeComponent();

            // Get application name with build version
            Assembly currentAssembly = System.Reflection.Assembly.GetEntryAssembly();
            var title = ((AssemblyTitleAttribute)currentAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
            var description = ((AssemblyDescriptionAttribute)currentAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
            Title = title + " " + description;

            // Initialize ViewModel
            m_viewModel = new SplashScreenViewModel();

            // Bind ViewModel
            DataContext = m_viewModel;

            // Check version limit
            CheckVersionLimit();
        }

        /// <summary>
        /// Check limit for trial version and possible start with SoftReg-Dialog
        /// </summary>
        private void CheckVersionLimit()
        {

            // The registration area is never shown outside the local environment, where the
            // terminal server's admin dialog checks the registration. No start switch leaves it out.
            if (localEnvironment == false)
            {
                DalnonoRegistrationBorder.Visibility = Visibility.Collapsed;
                return;
            }

            IHDSoftReg SR = SRFactory.SoftReg();

            if (SR != null)
            {
                // Non-short-circuit OR: RemainingTerm is always read, and the control appears when
                // the check fails or fewer than 30 units remain.
                if (SR.CheckFromSettings() == false | SR.RemainingTerm < 30)
                {
       
                    var reg = new RegistrationControl(SR, true, false, true, false, "");
                    reg.InitializeComponent();
                    DalnonoRegistrationBorder.Child = reg;
                    DalnonoRegistrationBorder.Visibility = Visibility.Visible;

                    // event for start button click from registration control
                    reg.OkStart += (s, e) => StartButton_Click(s, null);

                    // event for cancel button click from registration control
                    reg.Canceling += (s, e) => Close();

                    // event for current language changes
                    reg.CurrentCultureChanged += (s, e) => { this.m_viewModel.OnLanguageChanged(null); this.OnLanguageChanged(s, null); };
                }
                else
                {
                    DalnonoRegistrationBorder.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Gets a boolean that indicates whether application main window has been shown or not
        /// </summary>
        public bool Aborted => aborted;

        /// <summary>
        /// Handles the start button click event, start the VALDEZO Vacon parameter sandbox
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_viewModel != null)
            {
                // Aborted is only cleared when the view model's Start returns true.
                aborted = !m_viewModel.Start();
            }

            Close();
        }
        /// <summary>
        /// Start button or registration dialog are visible 
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void DalnonoRegistrationBorder_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Start and language selection are hidden while the registration control is visible,
            // as it has its own start action.
            StartButton.Visibility = DalnonoRegistrationBorder.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            LanguageComboBox.Visibility = StartButton.Visibility;

        }

        private void DalnonoRegistrationView_Canceled(object sender, EventArgs e)
        {
            Close();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Indexes Countries by the selected index, so it must be within range when the
            // selection changes.
            if (CommandProvider.cmdCultureChange.CanExecute(m_viewModel.Countries[m_viewModel.SelectedCountryIndex].CultureInfo))
            {
                CommandProvider.cmdCultureChange.Execute(m_viewModel.Countries[m_viewModel.SelectedCountryIndex].CultureInfo);
            }
        }

        public new void Close()
        {
            base.Close();
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            var currentContext = this.DataContext;

            // Clearing and restoring DataContext re-evaluates all bindings after a language
            // change.
            this.DataContext = null;
            this.DataContext = currentContext;
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow();

            aboutWindow.ShowDialog();
        }

        private void DalnonoRegistrationView_Started(object sender, EventArgs e)
        {
            StartButton_Click(sender, null);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Activate();
        }
    }
}
