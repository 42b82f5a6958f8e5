/*
 * Shows the about dialog over an AboutViewModel. OK closes it, and each hyperlink handler passes
 * the text of the link's first Run on, to the e-mail starter or to Process.Start.
 */
using System.Windows;

namespace VALDEZO.Windows
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();

            DataContext = new VALDEZO.ViewModel.Class.AboutViewModel();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MailHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Assumes the sender is a Hyperlink whose first inline is a Run; otherwise the as-cast
            // yields null and reading Text throws, so the visible text must be the address itself.
            SellaVia.EMail.Start((((System.Windows.Documents.Hyperlink)sender).Inlines.FirstInline as System.Windows.Documents.Run).Text);
        }

        private void InternetHyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start((((System.Windows.Documents.Hyperlink)sender).Inlines.FirstInline as System.Windows.Documents.Run).Text);
        }
    }
}
