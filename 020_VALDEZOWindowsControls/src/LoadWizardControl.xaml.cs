using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Input of the load wizard: count, group distance, spacing and the loads of one group,
    /// bound to the LoadWizardViewModel that the wizard window sets as DataContext.
    /// </summary>
    public partial class LoadWizardControl : UserControl
    {
        public LoadWizardControl()
        {
            InitializeComponent();
        }
    }
}
