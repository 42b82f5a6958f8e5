/*
 * Supplies the registration window title from Resources, which follow the current UI culture.
 */
namespace SellaVia.SoftReg.Auto.ViewModels
{
    internal class RegistrationWindowViewModel : BaseViewModel
    {
        public RegistrationWindowViewModel() { }
        #region +++ Data binding properties +++
        public string Title => Properties.Resources.Title;
        #endregion
    }
}
