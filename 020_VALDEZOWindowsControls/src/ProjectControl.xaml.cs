using VALDEZO.ViewModel;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaktionslogik für ProjectControl.xaml
    /// </summary>
    public partial class ProjectControl : InputControlBase<ProjectControlViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectControl"/> class.
        /// </summary>
        public ProjectControl()
        {
            // Only loads the XAML; the behavior comes from ProjectControlViewModel through the
            // base class.
            InitializeComponent();
        }
    }
}
