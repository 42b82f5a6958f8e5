/*
 * Applies the dialog's view model and closes the window when OK is clicked.
 */
using System.Windows;

namespace VALDEZO.Extended
{
    /// <summary>
    /// Interaktionslogik für PlusOptionsWindow.xaml
    /// </summary>
    public partial class PlusOptionsWindow : Window
    {
        public PlusOptionsWindow()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as PlusOptionsViewModel;
            if (vm != null)
                vm.OK();

            // The window closes even when the DataContext is not a PlusOptionsViewModel, and in
            // that case nothing is applied.
            Close();
        }
    }
}
