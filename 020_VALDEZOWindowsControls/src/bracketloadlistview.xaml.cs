using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for bracketloadlistview.xaml
    /// </summary>
    public partial class BracketLoadListView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML.
        /// </summary>
        public BracketLoadListView()
        {
            InitializeComponent();
        }
    }
}
