using System.Windows.Controls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for BoltsPageICC.xaml
    /// </summary>
    public partial class BoltsPageICC : UserControl
    {
        /// <summary>
        /// Builds the single Document control from XAML; the page adds no behaviour of its own.
        /// </summary>
        public BoltsPageICC()
        {
            InitializeComponent();
        }
    }
}
