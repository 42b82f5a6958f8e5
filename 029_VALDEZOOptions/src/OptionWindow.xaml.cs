using System;
using System.Windows;

namespace VALDEZO.Options
{
    /// <summary>
    /// Interaction logic for OptionWindow.xaml
    /// </summary>
    public partial class OptionWindow : Window
    {
        public OptionWindow()
        {
            InitializeComponent();

            // The 3D page's view model listens to the options and the measurement service until
            // it is disposed.
            Closed += (sender, e) => ((IDisposable)Option3DControl.DataContext).Dispose();
        }

        /// <summary>
        /// Setting DialogResult marks the dialog as confirmed when it was opened with ShowDialog.
        /// </summary>
        private void OnbtnOkClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void OnbtnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
