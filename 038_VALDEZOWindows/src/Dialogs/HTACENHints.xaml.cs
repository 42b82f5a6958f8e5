/*
 * Shows a hint window bound to a new HTACENHintsViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using VALDEZO.ViewModel.Class;

namespace VALDEZO.Windows.Dialogs
{
    /// <summary>
    /// Interaction logic for HTACENHints.xaml
    /// </summary>
    public partial class HTACENHints : Window
    {

        public HTACENHints()
        {
            InitializeComponent();

            // The view model is assigned after InitializeComponent, so the bindings created by the
            // XAML read from it.
            this.DataContext = new HTACENHintsViewModel();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
