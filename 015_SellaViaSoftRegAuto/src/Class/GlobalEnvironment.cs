using System;
using System.ComponentModel;
using System.Reflection;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// State the registration dialog shares between its view models and helpers; one instance.
    /// </summary>
    public class GlobalEnvironment : INotifyPropertyChanged
    {
        /// <summary>Address that registration requests by e-mail go to.</summary>
        public const string emailDalnonoSoftwareRegistration = "software-registration@vendor.example";

        private static readonly GlobalEnvironment m_instance = new GlobalEnvironment();

        private bool m_activatedWithPluskey;

        private GlobalEnvironment()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when a changed marketing choice went out by e-mail.</summary>
        public event EventHandler UserInfoSubmittedViaEmail;

        public static GlobalEnvironment GetInstance()
        {
            return m_instance;
        }

        /// <summary>Product name of the running program.</summary>
        public string ProgramName
        {
            get
            {
                var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                var product = assembly.GetCustomAttribute<AssemblyProductAttribute>();
                return product != null && !string.IsNullOrEmpty(product.Product) ? product.Product : assembly.GetName().Name;
            }
        }

        /// <summary>Name of a third-party program registered through the dialog; empty for the own program.</summary>
        public string ProgramName3rdParty { get; set; }

        /// <summary>True while the licence came from a plus key (time key).</summary>
        public bool ActivatedWithPluskey
        {
            get { return m_activatedWithPluskey; }
            set
            {
                m_activatedWithPluskey = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActivatedWithPluskey)));
            }
        }

        /// <summary>Set while a request to the registration service runs.</summary>
        public bool IsRequestingWebservice { get; set; }

        /// <summary>User agent of the requests: version and consent markers.</summary>
        public string Agent { get; set; }

        public bool IsWithoutGracePeriod { get; set; }

        /// <summary>Whether the registration service was reachable; written into e-mail requests.</summary>
        public bool FlagEmailOnlineStatus { get; set; }

        public bool CalledFromSplash { get; set; }

        /// <summary>Authorisation code the registration service answered with.</summary>
        public string AuthoristaionCode { get; set; }

        public void OnUserInfoSubmittedViaEmail_()
        {
            UserInfoSubmittedViaEmail?.Invoke(this, EventArgs.Empty);
        }
    }
}
