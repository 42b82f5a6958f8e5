using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for CustomRailInputControl.xaml
    /// </summary>
    public partial class CustomRailInputControl : UserControl
    {
        /// <summary>
        /// No logic here; the XAML binds to the inherited CustomRailInputViewModel.
        /// </summary>
        public CustomRailInputControl()
        {
            InitializeComponent();
        }
    }
}
