/*
 * Code-behind for the general input view, built on InputControlBase typed with
 * GeneralInputControlViewModel.
 */
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for GeneralInputControl.xaml
    /// </summary>
    public partial class GeneralInputControl : InputControlBase<VALDEZO.ViewModel.GeneralInputControlViewModel>
    {
        public GeneralInputControl()
        {
            InitializeComponent();
        }
    }
}
