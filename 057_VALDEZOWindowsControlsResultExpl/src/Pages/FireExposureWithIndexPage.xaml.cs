/*
 * Code-behind for a user control whose only code is the constructor call that loads its XAML
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for FireExposureWithIndexPage.xaml
    /// </summary>
    public partial class FireExposureWithIndexPage : UserControl
    {
        public FireExposureWithIndexPage()
        {
            InitializeComponent();
        }
    }
}
