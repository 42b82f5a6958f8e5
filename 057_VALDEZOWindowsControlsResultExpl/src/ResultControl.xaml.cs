/*
 * Hosts result pages in ContentElement and offers printing of the shown page through
 * PrintFlowDocumentCommand. The print button is enabled only for content that carries a document.
 * The control also subscribes to the application's culture-change command through a dependency
 * property. On each language change it resets DataContext, which makes every binding re-evaluate
 * in the new culture.
 */
using SellaVia.WPF.Controlls;
using System.Windows;
using System.Windows.Controls;
using VALDEZO.ViewModel.ResultExplorer;
using VALDEZO.Contracts;
using System.Drawing.Printing;
using VALDEZO.Windows.Controls.ResultExplorer.Pages;
using SellaVia;
using VALDEZO.Services;
using System.Windows.Xps.Packaging;
using System.Windows.Documents.Serialization;
using System.Printing;
using VALDEZO.Windows.Controls.ResultExplorer.Properties;

namespace VALDEZO.Windows.Controls.ResultExplorer
{
    /// <summary>
    /// Interaction logic for ResultControl.xaml
    /// </summary>
    public partial class ResultControl : InputControlBase<ResultControlViewModel>
    {
        public ResultControl()
        {
            // DataContext is set before InitializeComponent so bindings created while loading the
            // XAML already find the view model.
            DataContext = ViewModel;
            InitializeComponent();

            // Must come before LanguageChangeCommand is set: the property callback subscribes
            // m_languageChangedEventHandler, and with a null handler nothing would be subscribed.
            m_languageChangedEventHandler = new LanguageChangeEventHandler(OnLanguageChanged);

            LanguageChangeCommand = VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange;

            // Called once directly so the current culture is applied without waiting for the first
            // change.
            OnLanguageChanged(this, VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange.CurrentCulture, null);
        }

        #region Document Viewer

        #region Print

        /// <summary>
        /// Prints the document of the page shown in the detail host.
        /// </summary>
        private readonly System.Windows.Input.ICommand m_printCommand = new Commands.PrintFlowDocumentCommand();

        /// <summary>
        /// Null content, or content of any other type, leaves the print button disabled.
        /// </summary>
        private void ContentElement_ContentChanged(object sender, RoutedEventArgs e)
        {
            // Only pages with a document (flow document text or a structured document) can be
            // printed; the document itself is built on the click.
            bnPrint.IsEnabled = ContentElement.Content is IFlowDocumentTextViewModel || ContentElement.Content is IDocumentViewModel;
        }

        private void bnPrint_Click(object sender, RoutedEventArgs e)
        {
            // The shown content is both the CanExecute check argument and the command parameter.
            if (m_printCommand.CanExecute(ContentElement.Content))
            {
                m_printCommand.Execute(ContentElement.Content);
            }
        }
        #endregion

        #endregion

        #region ILanguageChangeCommand


        public static readonly DependencyProperty LanguageChangeCommandProperty = DependencyProperty.Register("LanguageChangeCommand", typeof(ILanguageChangeCommand), typeof(ResultControl), new PropertyMetadata(null, new PropertyChangedCallback(LanguageCommand)));


        /// <summary>
        /// Kept in a field so the same delegate instance can be removed from the old command later.
        /// </summary>
        LanguageChangeEventHandler m_languageChangedEventHandler = null;


        /// <summary>
        /// Moves the Executed subscription from the old command to the new one whenever the
        /// dependency property changes.
        /// </summary>
        private static void LanguageCommand(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ResultControl tbl = d as ResultControl;
            if (tbl != null)
            {
                ILanguageChangeCommand oldCommand = e.OldValue as ILanguageChangeCommand;
                if (oldCommand != null)
                {
                    oldCommand.Executed -= tbl.m_languageChangedEventHandler;
                }
                ILanguageChangeCommand newCommand = e.NewValue as ILanguageChangeCommand;
                if (newCommand != null)
                {
                    newCommand.Executed += tbl.m_languageChangedEventHandler;
                }
            }
        }

        public ILanguageChangeCommand LanguageChangeCommand
        {
            get { return GetValue(LanguageChangeCommandProperty) as SellaVia.WPF.Controlls.ILanguageChangeCommand; }
            set
            {
                // Assigning the command already set is skipped, so the subscription is not
                // touched.
                if (value != LanguageChangeCommand)
                {
                    // The property changed callback moves the Executed subscription.
                    SetValue(LanguageChangeCommandProperty, value);
                }
            }
        }

        private void OnLanguageChanged(object sender, System.Globalization.CultureInfo newCulture, System.Globalization.CultureInfo oldCulture)
        {
            // Assigning the same DataContext again would raise no change; setting it to null first
            // forces all bindings to rebind and pick up the new culture.
            var s = DataContext;
            DataContext = null;
            DataContext = s;
        }
    
    #endregion
}
}
