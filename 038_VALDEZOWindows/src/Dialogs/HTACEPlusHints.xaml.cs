/*
 * Shows a hint window bound to a new HTACEPlusHintsViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using VALDEZO.ViewModel.Class;

namespace VALDEZO.Windows.Dialogs
{
    /// <summary>
    /// Interaction logic for HTACEPlusHints.xaml
    /// </summary>
    public partial class HTACEPlusHints : Window
    {
        public HTACEPlusHints()
        {
            InitializeComponent();

            // The view model is assigned after InitializeComponent, so the bindings created by the
            // XAML read from it.
            this.DataContext = new HTACEPlusHintsViewModel();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
