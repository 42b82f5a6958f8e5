/*
 * Code-behind for the fire protection input view, built on InputControlBase typed with
 * FireProtectionInputControlViewModel.
 */
using VALDEZO.ViewModel;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
	/// <summary>
	/// Interaction logic for FireProtectionInputControl.xaml
	/// </summary>
	public partial class FireProtectionInputControl : InputControlBase<FireProtectionInputControlViewModel>
	{
        public FireProtectionInputControl()
        {
			InitializeComponent();
		}
	}
}
