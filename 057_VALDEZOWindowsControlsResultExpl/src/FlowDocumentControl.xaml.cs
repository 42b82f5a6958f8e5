/*
 * Wraps an inner viewer named FlowDocument in a user control with a bindable Document property.
 * Each time a new document arrives, the inner viewer's viewing mode and zoom are carried over
 * through FlowDocumentController, so the user's view settings survive a document change.
 */
using VALDEZO.ViewModel.ResultExplorer;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace VALDEZO.Windows.Controls.ResultExplorer
{
    public partial class FlowDocumentControl : UserControl
    {
        public FlowDocument Document
        {
            get { return (FlowDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.Register(
            "Document",
            typeof(FlowDocument),
            typeof(FlowDocumentControl),
            new PropertyMetadata(
                new PropertyChangedCallback(OnDocumentChanged)));

        public FlowDocumentControl()
        {
            InitializeComponent();
        }

        private static void OnDocumentChanged(DependencyObject d,
    DependencyPropertyChangedEventArgs e)
        {
            var control = (FlowDocumentControl)d;

            // The outgoing document's viewing mode and zoom are saved first, before it is
            // replaced.
            if (control.FlowDocument.Document != null)
            {
                FlowDocumentController.ViewingMode = control.FlowDocument.ViewingMode;
                FlowDocumentController.Zoom = control.FlowDocument.Zoom;
            }

            // The saved settings are applied only when a real document arrives.
            if (e.NewValue != null)
            {
                control.FlowDocument.ViewingMode = FlowDocumentController.ViewingMode;
                control.FlowDocument.Zoom = FlowDocumentController.Zoom;
            }

            // A null value is shown as an empty FlowDocument rather than clearing the viewer.
            control.FlowDocument.Document = e.NewValue == null ? new FlowDocument() : (FlowDocument)e.NewValue;
        }
    }
}
