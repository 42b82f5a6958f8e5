/*
 * Shows a registration window bound to a new RegistrationViewModel. The activate button checks the
 * typed answer key, and closing without a true dialog result calls the view model's Undo, which
 * discards the edits.
 */
using System.Windows;
using VALDEZO.ViewModel;

namespace VALDEZO.Windows
{
    /// <summary>
    /// Interaction logic for RegistrationPag.xaml
    /// </summary>
    public partial class RegistrationPage : Window
    {
        public RegistrationPage()
        {
            InitializeComponent();

            this.DataContext = new RegistrationViewModel();
        }

        /// <summary>
        /// Only OkButton sets a true result. Any other sender sets false, and Window_Closing then
        /// undoes the edits.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.OkButton)
            {
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }

            Close();
        }

        private void ActivateButton_Click(object sender, RoutedEventArgs e)
        {
            var registrationViewModel = DataContext as RegistrationViewModel;
            if (registrationViewModel.CheckAnswerKey(this.AnswerKeyTextBox.Text) == true)
            {
                // Update binding
                this.DataContext = null;
                // Setting null and then the same view model again makes every binding re-read the
                // values after a valid key.
                this.DataContext = registrationViewModel;
                MessageBox.Show("Der Registrierungsschlüssel ist gültig.");
            }
            else
            {
                MessageBox.Show("Der Registrierungsschlüssel ist ungültig!");
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == null || DialogResult == false)
            {
                // Undo
                (DataContext as RegistrationViewModel).Undo();
            }
        }
    }
}
