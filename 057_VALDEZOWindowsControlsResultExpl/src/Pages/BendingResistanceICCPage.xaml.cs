/*
 * Code-behind for a WPF user control whose content is declared entirely in XAML.
 */
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for BendingResistanceICCPage.xaml
    /// </summary>
    public partial class BendingResistanceICCPage : UserControl
    {
        public BendingResistanceICCPage()
        {
            // This call must run before any element declared in the XAML is used.
            InitializeComponent();
        }
    }
}
