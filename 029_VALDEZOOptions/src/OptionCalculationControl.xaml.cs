using System.Windows.Controls;

namespace VALDEZO.Options
{
    /// <summary>
    /// Page of the options dialog with the calculation options; its view model reads and writes
    /// the option service's calculation options.
    /// </summary>
    public partial class OptionCalculationControl : UserControl
    {
        public OptionCalculationControl()
        {
            InitializeComponent();
        }
    }
}
