using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// TabInputControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TabInputControl : UserControl
    {

        /// <summary>
        /// Holds the tabbed input views shown in the Position workplace.
        /// </summary>
        public TabInputControl()
        {
            InitializeComponent();
        }

        
    }
}
