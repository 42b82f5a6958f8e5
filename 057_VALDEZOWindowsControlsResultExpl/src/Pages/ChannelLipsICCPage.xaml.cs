/*
 * Code-behind for a WPF user control that adds nothing beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for ChannelLipsICCPage.xaml
    /// </summary>
    public partial class ChannelLipsICCPage : UserControl
    {
        public ChannelLipsICCPage()
        {
            // Populates the control from its markup.
            InitializeComponent();
        }
    }
}
