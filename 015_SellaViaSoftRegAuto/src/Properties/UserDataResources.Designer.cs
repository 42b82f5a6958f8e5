using System.Globalization;
using System.Resources;

namespace SellaVia.SoftReg.Auto.Properties
{
    /// <summary>
    /// Texts of the user data dialog, read from UserDataResources.resx in the current UI culture.
    /// </summary>
    public static class UserDataResources
    {
        private static ResourceManager m_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("SellaVia.SoftReg.Auto.Properties.UserDataResources", typeof(UserDataResources).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to Company.
        /// </summary>
        public static string Company
        {
            get { return ResourceManager.GetString("Company", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        public static string Country
        {
            get { return ResourceManager.GetString("Country", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail.
        /// </summary>
        public static string EMail
        {
            get { return ResourceManager.GetString("EMail", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to First name.
        /// </summary>
        public static string Firstname
        {
            get { return ResourceManager.GetString("Firstname", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last name.
        /// </summary>
        public static string Lastname
        {
            get { return ResourceManager.GetString("Lastname", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Postcode.
        /// </summary>
        public static string Postcode
        {
            get { return ResourceManager.GetString("Postcode", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Street.
        /// </summary>
        public static string Street
        {
            get { return ResourceManager.GetString("Street", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to User data.
        /// </summary>
        public static string Title
        {
            get { return ResourceManager.GetString("Title", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Town.
        /// </summary>
        public static string Town
        {
            get { return ResourceManager.GetString("Town", Culture); }
        }
    }
}
