/*
 * Code-behind for a user control that does nothing beyond loading its XAML content in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for FireExposurePage.xaml
    /// </summary>
    public partial class FireExposurePage : UserControl
    {
        public FireExposurePage()
        {
            InitializeComponent();
        }
    }
}
