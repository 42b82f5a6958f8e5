/*
 * Code-behind for the bolt input view; it builds the XAML content on InputControlBase, typed with
 * BoltInputControlViewModel, and passes false to the base constructor.
 */
using VALDEZO.ViewModel;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for BoltInputControl.xaml
    /// </summary>
    public partial class BoltInputControl : InputControlBase<BoltInputControlViewModel>
    {
        public BoltInputControl() : base(false)
        {
            InitializeComponent();
        }
    }
}
