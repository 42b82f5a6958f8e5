/*
 * Builds a WPF registration panel in code, driven entirely by bindings to a
 * RegistrationControlViewModel made from the constructor arguments. The view model's events are
 * forwarded with the control as sender, so hosts subscribe only to the control. Each tab gets its
 * own data context from a property of that view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SellaVia.SoftReg.Auto.ViewModels;
using SellaVia.SoftReg.Auto.Windows;

namespace SellaVia.SoftReg.Auto
{
    /// <summary>
    /// The registration panel: licence state, activation and the ways to request an authorisation
    /// code. Hosted by the splash screen, RegistrationWindow and frmRegistration.
    /// </summary>
    public class RegistrationControl : UserControl
    {
        /// <summary>
        /// Created once in the constructor and set as DataContext, so every binding of the panel
        /// resolves against it or one of its properties.
        /// </summary>
        private readonly RegistrationControlViewModel m_viewModel;

        /// <summary>
        /// Guards InitializeComponent, which is public and may be called again; the layout is built
        /// only on the first call.
        /// </summary>
        private bool m_contentLoaded;

        /// <summary>Raised by the start button.</summary>
        public event EventHandler OkStart;

        /// <summary>Raised by the cancel button.</summary>
        public event EventHandler Canceling;

        /// <summary>Raised after the user chose another language.</summary>
        public event EventHandler CurrentCultureChanged;

        public RegistrationControl(IHDSoftReg softReg, bool callingFromSplash, bool useTestServer = false,
            bool systemHasEmailClient = true, bool noGracePeriod = false, string programName3rdParty = "")
        {
            m_viewModel = new RegistrationControlViewModel(softReg, callingFromSplash, useTestServer, systemHasEmailClient, noGracePeriod, programName3rdParty);
            // Each lambda replaces the view model as sender with this control; the ?. skips
            // raising when no host has subscribed.
            m_viewModel.OkStart += (s, e) => OkStart?.Invoke(this, e);
            m_viewModel.Canceling += (s, e) => Canceling?.Invoke(this, e);
            m_viewModel.CurrentCultureChanged += (s, e) => CurrentCultureChanged?.Invoke(this, e);
            DataContext = m_viewModel;
            InitializeComponent();

            // The automatic renewal asks the service only once the panel is on screen.
            Loaded += (s, e) => m_viewModel.AutomaticRegistration();
        }

        /// <summary>Window title of the hosts.</summary>
        public string Title => new RegistrationWindowViewModel().Title;

        /// <summary>Builds the panel once; later calls do nothing.</summary>
        public void InitializeComponent()
        {
            if (m_contentLoaded)
                return;
            m_contentLoaded = true;

            var info = Layout.Text("InfoText");
            info.SetBinding(TextBlock.ForegroundProperty, new Binding("InfoBrush"));

            var progress = new ProgressBar { Height = 8, Margin = new Thickness(4) };
            progress.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new Binding("ProgressBarIsIndeterminate") { Converter = new BooleanToZeroConverter() });
            progress.SetBinding(ProgressBar.IsIndeterminateProperty, new Binding("ProgressBarIsIndeterminate"));

            var activate = Layout.Button("ActivateButtonText", "ActivateButtonCommand");
            activate.SetBinding(IsEnabledProperty, new Binding("ActivateButton_IsEnabled"));
            activate.SetBinding(ToolTipProperty, new Binding("ActivateButtonToolTip"));

            var offline = Layout.Text("RegistrationInfoHeader");
            offline.SetBinding(VisibilityProperty, new Binding("OfflineVisibility"));

            var tabs = new TabControl { Margin = new Thickness(4), MinHeight = 220 };
            tabs.Items.Add(Tab("Tab_Activation_Header", "ActivationTabContent", Layout.Stack(
                Language(),
                Layout.Row("RequestCode_Description", Layout.Input("RequestCode", true)),
                Layout.Row("AuthorisationCode_Description", Layout.Input("AuthorisationCode")),
                Visible(Layout.Text("PlusKeyToolTip"), "PlusKeyVisibility"),
                Layout.Buttons(
                    Layout.Button("CommonSettings_Description", "CommonSettingsButtonCommand"),
                    Enabled(Layout.Button("ActivateButton_Description", "ActivateButtonCommand"), "ActivateButton_IsEnabled")))));
            tabs.Items.Add(Tab("Tab_Contactdata_Language_Header", "ContactdataTabContent", Layout.Stack(
                Layout.Text("GroupBoxHeader"),
                Layout.Row("UserID_Description", Layout.Input("UserID", true)),
                Layout.Row("RequestCode_Description", Layout.Input("RequestCode", true)),
                Layout.Row("EMail_Description", Layout.Input("EMail", true)),
                Layout.Buttons(Layout.Button("ShowEditMyData_Description", "ShowEditMyDataButtonCommand")))));
            tabs.Items.Add(Tab("Tab_Request_via_web_browser_Header", "RequestviaWebTabContent", Layout.Stack(
                Layout.Text("Text"),
                Layout.Buttons(Layout.Button("RequestButton_Description", "RequestButtonCommand")))));
            tabs.Items.Add(Tab("Tab_Request_via_email_Header", "RequestviaEMailTabContent", Layout.Stack(
                Layout.Text("Text"),
                Layout.Check("OfflineCheckBox_Description", "OffineChecked"),
                Layout.Buttons(Layout.Button("RequestButton_Description", "RequestButtonCommand")))));
            tabs.Items.Add(Tab("Tab_About_Header", "AboutTabContent", Layout.Stack(
                Layout.Row("Telephone_Description", Layout.Text("Telephone")),
                Layout.Row("Internet_Description", Layout.Text("Internet")),
                Layout.Row("EMail_Description", Layout.Text("EMail")))));
            var debug = Tab("Tab_Debug_Header", "DebugTabContent", Layout.Stack(
                Layout.Row("CurrentUICulture_Description", Layout.Text("CurrentUICulture")),
                Layout.Row("OSVersion_Description", Layout.Text("OSVersion")),
                Layout.Row("AnswerCode_Description", Layout.Text("AnswerCode")),
                Layout.Row("Agent_Description", Layout.Text("Agent"))));
            debug.SetBinding(VisibilityProperty, new Binding("Tab_Debug_Visibility"));
            tabs.Items.Add(debug);

            var start = Layout.Button("StartButtonText", "StartButtonCommand");
            start.SetBinding(IsEnabledProperty, new Binding("StartButton_IsEnabled"));
            var cancel = Layout.Button("CancelButtonText", "CancelButtonCommand");
            cancel.SetBinding(VisibilityProperty, new Binding("CancelButtonVisibility"));

            var title = Layout.Text("BeamTitle");
            title.FontWeight = FontWeights.Bold;

            Content = Layout.Stack(
                title,
                info,
                Layout.Row("ExpirationDateText", Layout.Text("ExpirationDateValue")),
                Layout.Row("RemainingDaysText", Layout.Text("RemainingDaysValue")),
                Layout.Row("PerformOnlineActivationHeader", activate),
                offline,
                progress,
                tabs,
                Layout.Buttons(
                    Layout.Button("DataPrivacyStatementButtonText", "DataPrivacyStatementButtonCommand"),
                    Layout.Button("GDPRButtonText", "GDPRButtonCommand"),
                    start,
                    cancel));
        }

        private static TabItem Tab(string headerPath, string contentPath, FrameworkElement content)
        {
            // The header binds against the tab's inherited context, the main view model, while the
            // content is rebound to the object at contentPath; e.g. the About tab's "Telephone"
            // resolves on AboutTabContent.
            var tab = new TabItem { Content = content };
            tab.SetBinding(HeaderedContentControl.HeaderProperty, new Binding(headerPath));
            content.SetBinding(DataContextProperty, new Binding(contentPath));
            return tab;
        }

        private static ComboBox Language()
        {
            // TwoWay selection writes the chosen entry back to SelectedLanguage on the activation
            // tab's context; each entry displays its NativeName.
            var languages = new ComboBox { Margin = new Thickness(4), DisplayMemberPath = "NativeName" };
            languages.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Languages"));
            languages.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("SelectedLanguage") { Mode = BindingMode.TwoWay });
            return languages;
        }

        /// <summary>
        /// Returns the same element so the binding can be added inline inside the nested Layout
        /// calls.
        /// </summary>
        private static FrameworkElement Visible(FrameworkElement element, string path)
        {
            element.SetBinding(VisibilityProperty, new Binding(path));
            return element;
        }

        private static FrameworkElement Enabled(FrameworkElement element, string path)
        {
            element.SetBinding(IsEnabledProperty, new Binding(path));
            return element;
        }

        /// <summary>An indeterminate bar shows no value.</summary>
        private class BooleanToZeroConverter : IValueConverter
        {
            /// <summary>
            /// Always 0 whatever the flag, so the bar never shows a filled part, whether it
            /// animates as indeterminate or sits idle.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return 0d;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }
    }
}
