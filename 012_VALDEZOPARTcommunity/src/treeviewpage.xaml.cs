/*
 * Code-behind for a tree view page that builds its view model from the passed parameter, binds it
 * as data context, and forwards Select All and Select None clicks to it.
 */
using System.Windows.Controls;

namespace VALDEZO.PARTcommunity
{
  /// <summary>
  /// Interaction logic for TreeViewPage.xaml
  /// </summary>
  public partial class TreeViewPage : UserControl
  {
    private TreeViewViewModel vm;

    public TreeViewPage(object parameter)
    {
      vm = new TreeViewViewModel(parameter);
      this.InitializeComponent();
      this.DataContext = vm;
    }

    private void SelectAllButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      vm.SelectAll();
    }

    private void SelectNoneButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      vm.SelectNone();
    }

  }
}
