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
        /// Apply, Discard and Cancel all share this handler to close the dialog; each button's
        /// command then records the choice.
        /// </summary>
        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
