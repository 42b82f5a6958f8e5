using System.Globalization;
using System.Resources;

namespace SellaVia.SoftReg.Auto.Properties
{
    /// <summary>
    /// Texts of the privacy consent dialog, read from DsgvoResource.resx in the current UI culture.
    /// </summary>
    public static class DsgvoResource
    {
        private static ResourceManager m_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("SellaVia.SoftReg.Auto.Properties.DsgvoResource", typeof(DsgvoResource).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to I agree to receive information about the product..
        /// </summary>
        public static string ConsentInformation
        {
            get { return ResourceManager.GetString("ConsentInformation", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to I agree to receive marketing information..
        /// </summary>
        public static string ConsentMarketing
        {
            get { return ResourceManager.GetString("ConsentMarketing", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Consent to information and marketing.
        /// </summary>
        public static string ConsentMarketingHeader
        {
            get { return ResourceManager.GetString("ConsentMarketingHeader", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Consent to the registration.
        /// </summary>
        public static string ConsentRegistrationHeader
        {
            get { return ResourceManager.GetString("ConsentRegistrationHeader", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to I agree that my data is used for the software registration..
        /// </summary>
        public static string ConsentSafety
        {
            get { return ResourceManager.GetString("ConsentSafety", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your data is not passed on to third parties..
        /// </summary>
        public static string DataNotTo3rdParty
        {
            get { return ResourceManager.GetString("DataNotTo3rdParty", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data privacy statement.
        /// </summary>
        public static string DataPrivacyStatement
        {
            get { return ResourceManager.GetString("DataPrivacyStatement", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to GDPR.
        /// </summary>
        public static string GDPR
        {
            get { return ResourceManager.GetString("GDPR", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string Information
        {
            get { return ResourceManager.GetString("Information", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to We need your data for the software registration..
        /// </summary>
        public static string Introducing
        {
            get { return ResourceManager.GetString("Introducing", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Marketing.
        /// </summary>
        public static string Marketing
        {
            get { return ResourceManager.GetString("Marketing", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No registration without your consent to the registration..
        /// </summary>
        public static string Msg_NoRegistrationWithoutConsent
        {
            get { return ResourceManager.GetString("Msg_NoRegistrationWithoutConsent", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Privacy policy.
        /// </summary>
        public static string PrivacyPolicy
        {
            get { return ResourceManager.GetString("PrivacyPolicy", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Protection of data privacy.
        /// </summary>
        public static string ProtectionOfDataPrivacy
        {
            get { return ResourceManager.GetString("ProtectionOfDataPrivacy", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read and accept.
        /// </summary>
        public static string ReadAndAccept
        {
            get { return ResourceManager.GetString("ReadAndAccept", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to You can revoke your consent at any time..
        /// </summary>
        public static string Revocation
        {
            get { return ResourceManager.GetString("Revocation", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data privacy.
        /// </summary>
        public static string Title
        {
            get { return ResourceManager.GetString("Title", Culture); }
        }
    }
}
