using VALDEZO.ViewModel;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Input page of the Component workplace: designation and description of the selected
    /// component.
    /// </summary>
    public partial class ComponentPage : InputControlBase<ComponentViewModel>
    {
        public ComponentPage()
        {
            InitializeComponent();
        }
    }
}
