/*
 * Tree-view page whose view model is built from the constructor's parameter before the XAML loads;
 * its two buttons just forward to the view model's select-all and select-none.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALDEZO.PARTcommunity;

namespace VALDEZO.PartsList
{
	/// <summary>
	/// Interaktionslogik für TreeViewPage.xaml
	/// </summary>
	public partial class TreeViewPage : UserControl
	{
		private TreeViewViewModel vm;
		
		public TreeViewPage(object parameter)
		{
			vm = new TreeViewViewModel(parameter);
			InitializeComponent();

			this.DataContext = vm;
		}


		#region EventHandler

		private void SelectAllButton_Click(object sender, RoutedEventArgs e)
		{
			vm.SelectAll();
		}

		private void SelectNoneButton_Click(object sender, RoutedEventArgs e)
		{
			vm.SelectNone();
		}
		#endregion
	}
}
