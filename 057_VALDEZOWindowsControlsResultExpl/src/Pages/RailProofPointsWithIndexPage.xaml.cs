/*
 * Code-behind for a user control whose constructor does nothing except call InitializeComponent to
 * load its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for RailProofPointsWithIndexPage.xaml
    /// </summary>
    public partial class RailProofPointsWithIndexPage : UserControl
    {
        public RailProofPointsWithIndexPage()
        {
            InitializeComponent();
        }
    }
}
