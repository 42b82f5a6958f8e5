using System.Globalization;
using System.Resources;

namespace SellaVia.SoftRegAuto
{
    /// <summary>
    /// Texts of the start screen, read from SplashScreenResource.resx in the current UI culture.
    /// </summary>
    public static class SplashScreenResource
    {
        private static ResourceManager m_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("SellaVia.SoftRegAuto.SplashScreenResource", typeof(SplashScreenResource).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to Dalnono Channel VALDEZO.
        /// </summary>
        public static string DalnonoChannelVALDEZO
        {
            get { return ResourceManager.GetString("DalnonoChannelVALDEZO", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string Start
        {
            get { return ResourceManager.GetString("Start", Culture); }
        }
    }
}
