/*
 * Exposes the hints window's texts as static properties, and each one looks its key up through one
 * shared ResourceManager in the culture held by Culture.
 */
using System.Globalization;
using System.Resources;

namespace FentaVan.ResourceKeys
{
    /// <summary>
    /// Texts of the hints window on the PLUS rails. Read from HTACEPlusHintsResource.resx in the current UI culture.
    /// </summary>
    public static class HTACEPlusHintsResource
    {
        private static ResourceManager m_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                // Created on the first read of any text and reused after that; the base name must
                // match the embedded resource name of the resx, or GetString throws
                // MissingManifestResourceException.
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("FentaVan.ResourceKeys.HTACEPlusHintsResource", typeof(HTACEPlusHintsResource).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Null by default, and then GetString uses the thread's current UI culture; setting it
        /// forces every text into that culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string Close
        {
            // The key must equal the resx entry name exactly as written; an unknown key returns
            // null, not an exception.
            get { return ResourceManager.GetString("Close", Culture); }
        }

        public static string HTACEPlus
        {
            get { return ResourceManager.GetString("HTACEPlus", Culture); }
        }

        public static string MeasurmentRules
        {
            get { return ResourceManager.GetString("MeasurmentRules", Culture); }
        }

        public static string MorePerformance
        {
            get { return ResourceManager.GetString("MorePerformance", Culture); }
        }

        public static string PLUSProfile
        {
            get { return ResourceManager.GetString("PLUSProfile", Culture); }
        }

        public static string ShowHintsAtNextStart
        {
            get { return ResourceManager.GetString("ShowHintsAtNextStart", Culture); }
        }

        public static string TheNewRailGeneration
        {
            get { return ResourceManager.GetString("TheNewRailGeneration", Culture); }
        }
    }
}
