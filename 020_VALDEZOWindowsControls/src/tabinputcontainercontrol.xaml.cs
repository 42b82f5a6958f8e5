/*
 * Code-behind for the tab input container view; it only builds the content defined in XAML.
 */
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for TabInputContainerControl.xaml
    /// </summary>
    public partial class TabInputContainerControl : UserControl
    {
        public TabInputContainerControl()
        {
            InitializeComponent();
        }
    }
}
