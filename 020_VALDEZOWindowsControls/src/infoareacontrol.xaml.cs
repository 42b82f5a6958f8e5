using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for InfoAreaControl.xaml
    /// </summary>
    public partial class InfoAreaControl : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML.
        /// </summary>
        public InfoAreaControl()
        {
            InitializeComponent();
        }
    }
}
