/*
 * Shows the load wizard over a default LoadWizardViewModel, which a caller may replace before
 * showing it; OK sets DialogResult to true and closes.
 */
using System.Windows;

namespace VALDEZO.Windows
{
    /// <summary>
    /// Interaktionslogik für LoadWizard.xaml
    /// </summary>
    public partial class LoadWizard : Window
    {
        public LoadWizard()
        {
            InitializeComponent();
            DataContext = new VALDEZO.ViewModel.LoadWizardViewModel();
        }

        private void Ok_Clicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
