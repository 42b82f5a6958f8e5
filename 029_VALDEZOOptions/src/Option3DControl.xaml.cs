using System.Windows.Controls;
using VALDEZO.Contracts;
using VALDEZO.Services;

namespace VALDEZO.Options
{
    /// <summary>
    /// Page of the options dialog with the 3D settings. Its view model wraps the option service's
    /// live Options3D, which the dialog rolls back on cancel; OptionWindow disposes it on close.
    /// </summary>
    public partial class Option3DControl : UserControl
    {
        public Option3DControl()
        {
            // Set before InitializeComponent, so each slider gets its range before its value.
            IOptionService optionService = ApplicationServices.getService<IOptionService>();
            DataContext = new Option3DControlViewModel(optionService != null ? optionService.Options3D as Options3D : null);
            InitializeComponent();
        }
    }
}
