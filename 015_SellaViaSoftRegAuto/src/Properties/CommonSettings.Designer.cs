using System.Globalization;
using System.Resources;

namespace SellaVia.SoftReg.Auto.Properties
{
    /// <summary>
    /// Texts of the licence check settings, read from CommonSettings.resx in the current UI culture.
    /// </summary>
    public static class CommonSettings
    {
        private static ResourceManager m_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("SellaVia.SoftReg.Auto.Properties.CommonSettings", typeof(CommonSettings).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to Default check.
        /// </summary>
        public static string DefaultCheck
        {
            get { return ResourceManager.GetString("DefaultCheck", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expiration days.
        /// </summary>
        public static string ExpirationDays
        {
            get { return ResourceManager.GetString("ExpirationDays", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Common settings.
        /// </summary>
        public static string Header
        {
            get { return ResourceManager.GetString("Header", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prompt me before request.
        /// </summary>
        public static string PromptMeBeforeRequest
        {
            get { return ResourceManager.GetString("PromptMeBeforeRequest", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Common settings.
        /// </summary>
        public static string Title
        {
            get { return ResourceManager.GetString("Title", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update authorisation code.
        /// </summary>
        public static string UpdateAuthorisationCode
        {
            get { return ResourceManager.GetString("UpdateAuthorisationCode", Culture); }
        }
    }
}
