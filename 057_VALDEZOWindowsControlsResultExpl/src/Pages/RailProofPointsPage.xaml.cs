/*
 * Code-behind for a user control that has no logic besides loading its XAML content in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for RailProofPointsPage.xaml
    /// </summary>
    public partial class RailProofPointsPage : UserControl
    {
        public RailProofPointsPage()
        {
            InitializeComponent();
        }
    }
}
