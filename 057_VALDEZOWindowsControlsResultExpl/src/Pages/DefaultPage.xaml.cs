/*
 * Code-behind for a user control whose content comes only from its XAML markup.
 */
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
	public partial class DefaultPage : UserControl
	{
		public DefaultPage()
		{
			InitializeComponent();
		}
	}
}
