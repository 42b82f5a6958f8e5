/*
 * Hosts a wizard window whose page comes from its view model. Back and Next ask the view model to
 * move and then reload its ContentElement into the border. The view model's Finished event closes
 * the window with a true dialog result, and Cancel closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.PARTcommunity
{
  /// <summary>
  /// Interaction logic for ExportWizard.xaml
  /// </summary>
  public partial class ExportWizard : Window
  {
    private ExportWizardViewModel vm;

    public ExportWizard(object parameter)
    {
      vm = new ExportWizardViewModel(parameter);
      this.InitializeComponent();

      this.DataContext = vm;

      vm.Finished += new EventHandler(vm_Finished);

      // Needed after every move, because the border only shows what was last assigned to it.
      SetContentElement();
    }

    private void vm_Finished(object sender, EventArgs e)
    {
      DialogResult = true;
      Close();
    }

    private void SetContentElement()
    {
      mainBorder.Child = vm.ContentElement;
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
      Close();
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

  }
}
