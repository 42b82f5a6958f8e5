/*
 * Code-behind for a plain WPF user control whose constructor only loads the paired XAML layout.
 */
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for BoltProofsWithIndexPage.xaml
    /// </summary>
    public partial class BoltProofsWithIndexPage : UserControl
    {
        public BoltProofsWithIndexPage()
        {
            // Loads the markup into this control.
            InitializeComponent();
        }
    }
}
