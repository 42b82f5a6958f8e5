/*
 * Supplies UserDataWindow with its labels and the UserData object it edits, each read by binding
 * path, so a renamed property blanks its control without error. Edits go straight into UserData,
 * with no copy to roll back on Cancel. Assigning UserData raises no change notification, so it has
 * to be set before the dialog binds.
 */
using SellaVia.SoftReg.Auto.Class;
using SellaVia.SoftReg.Auto.Properties;
using SellaVia.SoftReg.Auto.ViewModels;

namespace SellaVia.SoftReg.Auto.Windows
{
    /// <summary>
    /// Edits the user's registration data in place; the dialog's caller saves it on OK.
    /// </summary>
    internal class UserDataWindowViewModel : BaseViewModel
    {
        public UserData UserData { get; set; }

        public string Title => UserDataResources.Title;
        public string Company_Description => UserDataResources.Company;
        public string Firstname_Description => UserDataResources.Firstname;
        public string Lastname_Description => UserDataResources.Lastname;
        public string Street_Description => UserDataResources.Street;
        public string Postcode_Description => UserDataResources.Postcode;
        public string Town_Description => UserDataResources.Town;
        public string Country_Description => UserDataResources.Country;
        public string EMail_Description => UserDataResources.EMail;
        public string Ok => SellaVia.Design.Text.OK;
        public string Cancel => SellaVia.Design.Text.Cancel;
    }
}
