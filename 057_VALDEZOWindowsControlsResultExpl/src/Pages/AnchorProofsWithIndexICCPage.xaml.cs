/*
 * Code-behind for a WPF user control that only loads the layout declared in its paired XAML.
 */
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for AnchorProofsWithIndexICCPage.xaml
    /// </summary>
    public partial class AnchorProofsWithIndexICCPage : UserControl
    {
        public AnchorProofsWithIndexICCPage()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
