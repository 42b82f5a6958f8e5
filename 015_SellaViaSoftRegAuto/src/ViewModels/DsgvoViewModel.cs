/*
 * Backs a data-protection consent form: it exposes a set of display texts and three consent
 * checkboxes, plus commands to open the privacy statement and to accept. All texts start from
 * DsgvoResource strings and can be replaced through their setters, which notify only on a real
 * change. Assigning DsgvoData loads the three checkbox states from that record, and the accept
 * command writes them back together with an accepted flag and a timestamp. DsgvoData therefore has
 * to be assigned before the accept command runs, because that handler dereferences it without a
 * null check.
 */
using SellaVia.WPF.Controlls;
using SellaVia.SoftReg.Auto.Class;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    internal sealed class DsgvoViewModel : BaseViewModel
    {
        /// <summary>
        /// These argument objects are static, so one instance per property is shared by every view
        /// model of this type and reused on each notification. Each name comes from nameof, which
        /// keeps it in step if a property is renamed.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_titleArgs = new PropertyChangedEventArgs(nameof(Title));
        private static readonly PropertyChangedEventArgs m_introducingTextArgs = new PropertyChangedEventArgs(nameof(IntroducingText));
        private static readonly PropertyChangedEventArgs m_dataNotTo3rdPartyTextArgs = new PropertyChangedEventArgs(nameof(DataNotTo3rdPartyText));
        private static readonly PropertyChangedEventArgs m_consentRegistrationHeaderTextArgs = new PropertyChangedEventArgs(nameof(ConsentRegistrationHeaderText));
        private static readonly PropertyChangedEventArgs m_consentSafetyTextArgs = new PropertyChangedEventArgs(nameof(ConsentSafetyText));
        private static readonly PropertyChangedEventArgs m_consentSafetyIsCheckedArgs = new PropertyChangedEventArgs(nameof(ConsentSafetyIsChecked));
        private static readonly PropertyChangedEventArgs m_consentMarketingHeaderTextArgs = new PropertyChangedEventArgs(nameof(ConsentMarketingHeaderText));
        private static readonly PropertyChangedEventArgs m_informationTextArgs = new PropertyChangedEventArgs(nameof(InformationText));
        private static readonly PropertyChangedEventArgs m_consentInformationTextArgs = new PropertyChangedEventArgs(nameof(ConsentInformationText));
        private static readonly PropertyChangedEventArgs m_consentInformationIsCheckedArgs = new PropertyChangedEventArgs(nameof(ConsentInformationIsChecked));
        private static readonly PropertyChangedEventArgs m_marketingTextArgs = new PropertyChangedEventArgs(nameof(MarketingText));
        private static readonly PropertyChangedEventArgs m_consentMarketingTextArgs = new PropertyChangedEventArgs(nameof(ConsentMarketingText));
        private static readonly PropertyChangedEventArgs m_consentMarketingIsCheckedArgs = new PropertyChangedEventArgs(nameof(ConsentMarketingIsChecked));
        private static readonly PropertyChangedEventArgs m_revocationTextArgs = new PropertyChangedEventArgs(nameof(RevocationText));
        private static readonly PropertyChangedEventArgs m_dataPrivacyStatementTextArgs = new PropertyChangedEventArgs(nameof(DataPrivacyStatementText));
        private static readonly PropertyChangedEventArgs m_readAndAcceptTextArgs = new PropertyChangedEventArgs(nameof(ReadAndAcceptText));
        /// <summary>
        /// Information and marketing consent start unticked, while safety consent below starts
        /// ticked; all three are overwritten from the record as soon as a non-null DsgvoData is
        /// assigned.
        /// </summary>
        private bool m_consentInformationIsChecked;
        private bool m_consentMarketingIsChecked;
        private DSGVO_Data m_dsgvoData;
        /// <summary>
        /// Text fields are filled from resources when the object is constructed, so they reflect
        /// the UI culture in effect at that moment and do not follow later culture changes.
        /// </summary>
        private string m_title = SellaVia.SoftReg.Auto.Properties.DsgvoResource.Title;
        private string m_introducingText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.Introducing;
        private string m_dataNotTo3rdPartyText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.DataNotTo3rdParty;

        private string m_consentRegistrationHeaderText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.ConsentRegistrationHeader;
        private string m_consentSafetyText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.ConsentSafety;
        /// <summary>
        /// Default shown until a DsgvoData record supplies the real value.
        /// </summary>
        private bool m_consentSafetyIsChecked = true;

        private string m_consentMarketingHeaderText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.ConsentMarketingHeader;
        private string m_informationText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.Information;
        private string m_consentInformationText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.ConsentInformation;

        private string m_marketingText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.Marketing;
        private string m_consentMarketingText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.ConsentMarketing;
        private string m_revocationText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.Revocation;
        private string m_dataPrivacyStatementText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.DataPrivacyStatement;
        private string m_readAndAcceptText = SellaVia.SoftReg.Auto.Properties.DsgvoResource.ReadAndAccept;
        /// <summary>
        /// Both commands are created once here, so the view binds to the same instances for the
        /// object's lifetime.
        /// </summary>
        public DsgvoViewModel()
        {
            DataPrivacyStatementCommand = new DelegateCommand(OnDataPrivacyStatementCommandExecuted);
            ReadAndAcceptCommand = new DelegateCommand(OnReadAndAcceptCommandExecuted);
        }
        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                // String.Equals(string, string) compares ordinally and treats two nulls as equal,
                // so re-setting identical text, or null over null, raises no event. Every text
                // setter below follows this same pattern.
                if (!String.Equals(m_title, value))
                {
                    m_title = value;
                    firePropertyChanged(m_titleArgs);
                }
            }
        }
        public string IntroducingText
        {
            get
            {
                return m_introducingText;
            }
            set
            {
                if (!String.Equals(m_introducingText, value))
                {
                    m_introducingText = value;
                    firePropertyChanged(m_introducingTextArgs);
                }
            }
        }
        public string DataNotTo3rdPartyText
        {
            get
            {
                return m_dataNotTo3rdPartyText;
            }
            set
            {
                if (!String.Equals(m_dataNotTo3rdPartyText, value))
                {
                    m_dataNotTo3rdPartyText = value;
                    firePropertyChanged(m_dataNotTo3rdPartyTextArgs);
                }
            }
        }
        public string ConsentRegistrationHeaderText
        {
            get
            {
                return m_consentRegistrationHeaderText;
            }
            set
            {
                if (!String.Equals(m_consentRegistrationHeaderText, value))
                {
                    m_consentRegistrationHeaderText = value;
                    firePropertyChanged(m_consentRegistrationHeaderTextArgs);
                }
            }
        }
        public string ConsentSafetyText
        {
            get
            {
                return m_consentSafetyText;
            }
            set
            {
                if (!String.Equals(m_consentSafetyText, value))
                {
                    m_consentSafetyText = value;
                    firePropertyChanged(m_consentSafetyTextArgs);
                }
            }
        }
        /// <summary>
        /// Backs the registration consent box; it is paired with IsConsentRegistration in
        /// DSGVO_Data when loading and when accepting.
        /// </summary>
        public bool ConsentSafetyIsChecked
        {
            get
            {
                return m_consentSafetyIsChecked;
            }
            set
            {
                // Setting the same flag again is silent, which also keeps the DsgvoData setter
                // from raising events for states that did not change.
                if (m_consentSafetyIsChecked != value)
                {
                    m_consentSafetyIsChecked = value;
                    firePropertyChanged(m_consentSafetyIsCheckedArgs);
                }
            }
        }
        public string ConsentMarketingHeaderText
        {
            get
            {
                return m_consentMarketingHeaderText;
            }
            set
            {
                if (!String.Equals(m_consentMarketingHeaderText, value))
                {
                    m_consentMarketingHeaderText = value;
                    firePropertyChanged(m_consentMarketingHeaderTextArgs);
                }
            }
        }
        public string InformationText
        {
            get
            {
                return m_informationText;
            }
            set
            {
                if (!String.Equals(m_informationText, value))
                {
                    m_informationText = value;
                    firePropertyChanged(m_informationTextArgs);
                }
            }
        }
        public string ConsentInformationText
        {
            get
            {
                return m_consentInformationText;
            }
            set
            {
                if (!String.Equals(m_consentInformationText, value))
                {
                    m_consentInformationText = value;
                    firePropertyChanged(m_consentInformationTextArgs);
                }
            }
        }
        /// <summary>
        /// Paired with IsConsentInformation when loading and when accepting.
        /// </summary>
        public bool ConsentInformationIsChecked
        {
            get
            {
                return m_consentInformationIsChecked;
            }
            set
            {
                if (m_consentInformationIsChecked != value)
                {
                    m_consentInformationIsChecked = value;
                    firePropertyChanged(m_consentInformationIsCheckedArgs);
                }
            }
        }
        public string MarketingText
        {
            get
            {
                return m_marketingText;
            }
            set
            {
                if (!String.Equals(m_marketingText, value))
                {
                    m_marketingText = value;
                    firePropertyChanged(m_marketingTextArgs);
                }
            }
        }
        public string ConsentMarketingText
        {
            get
            {
                return m_consentMarketingText;
            }
            set
            {
                if (!String.Equals(m_consentMarketingText, value))
                {
                    m_consentMarketingText = value;
                    firePropertyChanged(m_consentMarketingTextArgs);
                }
            }
        }
        /// <summary>
        /// Paired with IsConsentMarketing when loading and when accepting.
        /// </summary>
        public bool ConsentMarketingIsChecked
        {
            get
            {
                return m_consentMarketingIsChecked;
            }
            set
            {
                if (m_consentMarketingIsChecked != value)
                {
                    m_consentMarketingIsChecked = value;
                    firePropertyChanged(m_consentMarketingIsCheckedArgs);
                }
            }
        }
        public string RevocationText
        {
            get
            {
                return m_revocationText;
            }
            set
            {
                if (!String.Equals(m_revocationText, value))
                {
                    m_revocationText = value;
                    firePropertyChanged(m_revocationTextArgs);
                }
            }
        }
        public string DataPrivacyStatementText
        {
            get
            {
                return m_dataPrivacyStatementText;
            }
            set
            {
                if (!String.Equals(m_dataPrivacyStatementText, value))
                {
                    m_dataPrivacyStatementText = value;
                    firePropertyChanged(m_dataPrivacyStatementTextArgs);
                }
            }
        }
        /// <summary>
        /// Opens the privacy statement; assigned in the constructor and never replaced.
        /// </summary>
        public ICommand DataPrivacyStatementCommand { get; }
        /// <summary>
        /// Caption shown for the accept command, replaceable on its own without touching the
        /// command.
        /// </summary>
        public string ReadAndAcceptText
        {
            get
            {
                return m_readAndAcceptText;
            }
            set
            {
                if (!String.Equals(m_readAndAcceptText, value))
                {
                    m_readAndAcceptText = value;
                    firePropertyChanged(m_readAndAcceptTextArgs);
                }
            }
        }
        /// <summary>
        /// Commits the checkbox states into DsgvoData, which must be non-null by then.
        /// </summary>
        public ICommand ReadAndAcceptCommand { get; }
        /// <summary>
        /// The accept handler writes into this same record object, so whoever assigned it sees the
        /// updated consents through its own reference.
        /// </summary>
        public DSGVO_Data DsgvoData
        {
            get
            {
                return m_dsgvoData;
            }
            set
            {
                // Re-assigning the record already held does nothing, so its flags are not reloaded
                // over edits the user has made; assigning null keeps the current checkbox states.
                if (m_dsgvoData != value)
                {
                    m_dsgvoData = value;
                    if (m_dsgvoData != null)
                    {
                        // Loaded one by one through the property setters, so each box that changes
                        // raises its own notification. For example, a record with
                        // IsConsentRegistration false unticks the safety box that started ticked.
                        // DsgvoData itself raises no change event.
                        ConsentSafetyIsChecked = m_dsgvoData.IsConsentRegistration;
                        ConsentInformationIsChecked = m_dsgvoData.IsConsentInformation;
                        ConsentMarketingIsChecked = m_dsgvoData.IsConsentMarketing;
                    }
                }
            }
        }
        /// <summary>
        /// Creates and shows a new DataPrivacyHelper on every execution; the command parameter is
        /// ignored.
        /// </summary>
        private void OnDataPrivacyStatementCommandExecuted(object parameter)
        {
            DataPrivacyHelper dgsvoHelper = new DataPrivacyHelper();
            dgsvoHelper.Show();
        }
        private void OnReadAndAcceptCommandExecuted(object parameter)
        {
            // Captured once, so the record receives a single local-time value; DateTime.Now has
            // Kind Local, not UTC.
            DateTime timeStampLastModified = DateTime.Now;
            // Copies the three checkbox states back with the same pairing used when loading, so
            // accepting without edits stores exactly what was loaded.
            m_dsgvoData.IsConsentRegistration = ConsentSafetyIsChecked;
            m_dsgvoData.IsConsentInformation = ConsentInformationIsChecked;
            m_dsgvoData.IsConsentMarketing = ConsentMarketingIsChecked;
            // Set to true whatever the consent boxes hold, so it is true after any accept, even
            // with every consent unticked. The timestamp below is overwritten on each accept.
            m_dsgvoData.IsDSGVOFormClosedViaAcceptedButton = true;
            m_dsgvoData.TimeStampLastModified = timeStampLastModified;
        }
    }
}
