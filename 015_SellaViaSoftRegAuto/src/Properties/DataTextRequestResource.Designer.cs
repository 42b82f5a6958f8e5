using System.Globalization;
using System.Resources;

namespace SellaVia.SoftReg.Auto.Properties
{
    /// <summary>
    /// Texts of the offline request dialog, read from DataTextRequestResource.resx in the current UI culture.
    /// </summary>
    public static class DataTextRequestResource
    {
        private static ResourceManager m_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("SellaVia.SoftReg.Auto.Properties.DataTextRequestResource", typeof(DataTextRequestResource).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to Offline registration request.
        /// </summary>
        public static string Msg_OfflineRegistrationRequestTitle
        {
            get { return ResourceManager.GetString("Msg_OfflineRegistrationRequestTitle", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send the request to.
        /// </summary>
        public static string SendtheRequestTo
        {
            get { return ResourceManager.GetString("SendtheRequestTo", Culture); }
        }
    }
}
