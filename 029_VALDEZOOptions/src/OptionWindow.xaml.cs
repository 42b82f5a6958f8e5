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

            // The 3D and calculation pages' view models listen to the options (the 3D one also to
            // the measurement service) until they are disposed.
            Closed += (sender, e) =>
            {
                ((IDisposable)Option3DControl.DataContext).Dispose();
                ((IDisposable)CalculationControl.DataContext).Dispose();
            };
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
