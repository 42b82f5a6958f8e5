using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Body of the main window: the client page with project explorer and input, the graphic,
    /// the validation list and the status bar. Its DataContext is the view controller.
    /// </summary>
    public partial class PositionWindow : UserControl
    {
        public PositionWindow()
        {
            InitializeComponent();
        }
    }
}
