/*
 * Dialog window that shows the wizard view model's current page inside mainBorder. It closes with
 * a result when the user cancels or when the view model reports that it has finished.
 */
using System;
using System.Windows;

namespace VALDEZO.PartsList
{
	/// <summary>
	/// Interaktionslogik für PartsListWizard.xaml
	/// </summary>
	public partial class PartsListWizard : Window
	{
		private PartsListWizardViewModel vm;
		

		public PartsListWizard(object parameter)
		{
			vm = new PartsListWizardViewModel(parameter);
			
			InitializeComponent();

			this.DataContext = vm;

			vm.Finished += vm_Finished;

			SetContentElement();
		}

		private void vm_Finished(object sender, EventArgs e)
		{
			// Setting DialogResult makes ShowDialog return true to the caller.
			this.DialogResult = true;
			this.Close();
		}

		private void SetContentElement()
		{
			// The border's child is set by hand, not bound, so every Back or Next must call this
			// to show the new page.
			mainBorder.Child = vm.ContentElement;
		}

        
        #region EventHandler

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            vm.Back();
            SetContentElement();
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            vm.Next();
            SetContentElement();
        }
        #endregion
    }
}
