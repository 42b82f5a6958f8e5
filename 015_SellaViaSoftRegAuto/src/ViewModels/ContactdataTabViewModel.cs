/*
 * Shows the user ID, e-mail address and request code on the contact data tab, and opens the user
 * data dialog on demand. UserID and EMail are computed from UserData and return an empty string
 * while it is null. Assigning a non-null UserData raises notifications for both so the view
 * re-reads them. RequestCode reads SoftReg directly, so SoftReg must be set before binding.
 */
using SellaVia.WPF.Controlls;
using System.Windows.Controls;
using SellaVia.SoftReg.Auto.Class;
using SellaVia.SoftReg.Auto.Properties;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    internal class ContactdataTabViewModel : BaseViewModel
    {
        private UserData userData;
        public ContactdataTabViewModel()
        {
            ShowEditMyDataButtonCommand = new DelegateCommand(ShowEditMyDataButtonCommand_Execute);
        }

        /// <summary>
        /// Das Interface der Bibliothek SellaVia.SoftReg
        /// </summary>
        public IHDSoftReg SoftReg { get; set; }

        public UserData UserData
        {
            get
            {
                return userData;
            }
            set
            {
                // Assigning null raises no notification, so the view keeps the previous values
                // until it reads them again.
                userData = value;
                if (userData != null)
                {
                    firePropertyChanged(nameof(UserID));
                    firePropertyChanged(nameof(EMail));
                }
            }
        }

        #region +++ Data binding properties +++
        public string GroupBoxHeader => Resources.YourContactDataForRequestingAnAuthorisationCode + ":";

        public string UserID_Description => Resources.UserID;
        public string UserID
        {
            get
            {
                if (UserData == null)
                    return string.Empty;

                return UserData.GUID;
            }
        }
        public string RequestCode_Description => Resources.Term_Email_RequestCode;
        public string RequestCode => SoftReg.Requestkey;
        public string EMail_Description => UserDataResources.EMail;
        public string EMail
        {
            get
            {
                if (UserData == null)
                    return string.Empty;

                return UserData.Email;
            }
        }
        public string ShowEditMyData_Description => Resources.ShowMyData;

        public DelegateCommand ShowEditMyDataButtonCommand { get; }

        #region Command delegate methods
        /// <summary>
        /// Hands the current UserData reference to the dialog; it may still be null here.
        /// </summary>
        private void ShowEditMyDataButtonCommand_Execute(object parameter)
        {
            DialogHelper.ShowDialog(UserData);
        }

        #endregion

        #endregion
    }
}
