using System.Windows;

namespace VALDEZO.Windows
{
    /// <summary>
    /// Interaktionslogik für PositionChangeRequest.xaml
    /// </summary>
    public partial class PositionChangeRequestDialog : Window
    {
        public PositionChangeRequestDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Apply, Discard and Cancel share this handler. Each button's command (ApplyCommand,
        /// DiscardCommand, CancelCommand of PositionChangeRequestDialogViewModel) runs after its
        /// Click and records the choice, so the dialog closes once the command has run.
        /// </summary>
        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new System.Action(this.Close));
        }
    }
}
