/*
 * Code-behind for a WPF user control with no behaviour of its own beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for BoltProofsICCWithIndexPage.xaml
    /// </summary>
    public partial class BoltProofsICCWithIndexPage : UserControl
    {
        public BoltProofsICCWithIndexPage()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
