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
        /// Yes, No and Cancel all share this handler, so the dialog only closes and reports no
        /// choice.
        /// </summary>
        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
