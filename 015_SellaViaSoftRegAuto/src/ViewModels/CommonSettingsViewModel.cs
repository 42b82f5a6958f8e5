/*
 * Holds the state of a settings dialog with three options: whether the default check applies, a
 * number of expiration days and whether to prompt before a request. Assigning UserData copies the
 * stored options into the three bindable properties, and the OK command copies them back. The view
 * therefore edits local copies, and UserDataEx changes only when OK runs. The default-check option
 * is stored inverted against IsLimitUserDefined.
 */
using SellaVia.WPF.Controlls;
using SellaVia.SoftReg.Auto.Class;
using System.ComponentModel;
using System.Windows.Input;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    internal class CommonSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Cached event arguments, built once per type and reused on every notification.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_defaultCheckIsCheckedArgs = new PropertyChangedEventArgs(nameof(DefaultCheckIsChecked));
        private static readonly PropertyChangedEventArgs m_expirationDaysValueArgs = new PropertyChangedEventArgs(nameof(ExpirationDaysValue));
        private static readonly PropertyChangedEventArgs m_promptBeforeRequestIsCheckedArgs = new PropertyChangedEventArgs(nameof(PromptBeforeRequestIsChecked));
        /// <summary>
        /// Values shown until UserData is assigned: default check ticked, 30 days, no prompt.
        /// </summary>
        private bool m_defaultCheckIsChecked = true;
        private int m_expirationDaysValue = 30;
        private bool m_promptBeforeRequestIsChecked = false;
        private UserDataEx m_userData;

        public CommonSettingsViewModel()
        {
        }

        public string CancelText => SellaVia.Design.Text.Cancel;

        /// <summary>
        /// Each read of this property builds a new DelegateCommand for the handler.
        /// </summary>
        public ICommand CancelCommand => new DelegateCommand(OnCancelExecuted);

        public string Header => Properties.CommonSettings.Header;

        public string Title => Properties.CommonSettings.Title;

        public string UpdateAuthorisationCode => Properties.CommonSettings.UpdateAuthorisationCode;


        public string DefaultCheckText => Properties.CommonSettings.DefaultCheck;
        public bool DefaultCheckIsChecked
        {
            get
            {
                return m_defaultCheckIsChecked;
            }
            set
            {
                if (m_defaultCheckIsChecked != value)
                {
                    m_defaultCheckIsChecked = value;
                    firePropertyChanged(m_defaultCheckIsCheckedArgs);
                }
            }
        }
        public string ExpirationDaysText => Properties.CommonSettings.ExpirationDays;
        public int ExpirationDaysValue
        {
            get
            {
                return m_expirationDaysValue;
            }
            set
            {
                if (m_expirationDaysValue != value)
                {
                    m_expirationDaysValue = value;
                    firePropertyChanged(m_expirationDaysValueArgs);
                }
            }
        }
        public string OkText => SellaVia.Design.Text.OK;
        public ICommand OkCommand => new DelegateCommand(OnOkExecuted);
        public string PromptBeforeRequestText => Properties.CommonSettings.PromptMeBeforeRequest;
        public bool PromptBeforeRequestIsChecked
        {
            get
            {
                return m_promptBeforeRequestIsChecked;
            }
            set
            {
                if (m_promptBeforeRequestIsChecked != value)
                {
                    m_promptBeforeRequestIsChecked = value;
                    firePropertyChanged(m_promptBeforeRequestIsCheckedArgs);
                }
            }
        }
        public UserDataEx UserData
        {
            get
            {
                return m_userData;
            }
            set
            {
                // Re-assigning the object already held does nothing; assigning null keeps the
                // current option values instead of resetting them.
                if (m_userData != value)
                {
                    m_userData = value;
                    if (value != null)
                    {
                        // Inverted mapping: IsLimitUserDefined false gives a ticked default check.
                        // Each assignment goes through its setter and raises a change event only
                        // if the value differs.
                        DefaultCheckIsChecked = !m_userData.IsLimitUserDefined;
                        ExpirationDaysValue = m_userData.LimitDaysUserDefined;
                        PromptBeforeRequestIsChecked = m_userData.PromtUserBeforeCheck;
                    }
                }
            }
        }

        private void OnCancelExecuted(object parameter)
        {
        }
        private void OnOkExecuted(object parameter)
        {
            // UserData must be set before OK runs, because it is dereferenced here. The inversion
            // mirrors the setter, so a ticked default check stores IsLimitUserDefined = false, and
            // an unedited round trip writes back what was loaded.
            UserData.IsLimitUserDefined = !DefaultCheckIsChecked;
            UserData.LimitDaysUserDefined = ExpirationDaysValue;
            UserData.PromtUserBeforeCheck = PromptBeforeRequestIsChecked;
        }
    }
}
