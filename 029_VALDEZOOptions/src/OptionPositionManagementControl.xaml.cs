using System.Windows.Controls;

namespace VALDEZO.Options
{
    /// <summary>
    /// Page of the options dialog that chooses how positions are created; its view model is
    /// read back by OptionService when the dialog is confirmed.
    /// </summary>
    public partial class OptionPositionManagementControl : UserControl
    {
        public OptionPositionManagementControl()
        {
            InitializeComponent();
        }
    }
}
