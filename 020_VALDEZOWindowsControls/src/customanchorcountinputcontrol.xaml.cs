/*
 * Code-behind for the custom anchor count input view; it only builds the content defined in XAML.
 */
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for CustomAnchorCountInputControl.xaml
    /// </summary>
    public partial class CustomAnchorCountInputControl : UserControl
    {
        public CustomAnchorCountInputControl()
        {
            InitializeComponent();
        }
    }
}
