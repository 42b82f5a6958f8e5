/*
 * Gives typed access to the strings of an embedded resource. A ResourceManager is created the
 * first time it is needed, and each property looks up its own key in Culture.
 */
using System.Globalization;
using System.Resources;

namespace FentaVan.ResourceKeys
{
    /// <summary>
    /// Texts of the hints window on the EN calculation core. Read from HTACENHintsResource.resx in the current UI culture.
    /// </summary>
    public static class HTACENHintsResource
    {
        private static ResourceManager m_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on first access and then reused by every later lookup.
                if (m_resourceManager == null)
                    m_resourceManager = new ResourceManager("FentaVan.ResourceKeys.HTACENHintsResource", typeof(HTACENHintsResource).Assembly);
                return m_resourceManager;
            }
        }

        /// <summary>
        /// While Culture is null, ResourceManager uses the current UI culture of the calling
        /// thread.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string ChoosenCalculationCore
        {
            // GetString returns null if the key is not found in the chosen culture or in any
            // fallback culture.
            get { return ResourceManager.GetString("ChoosenCalculationCore", Culture); }
        }

        public static string Close
        {
            get { return ResourceManager.GetString("Close", Culture); }
        }

        public static string CurrentCalculationCore
        {
            get { return ResourceManager.GetString("CurrentCalculationCore", Culture); }
        }

        public static string ShowHintsAtNextStart
        {
            get { return ResourceManager.GetString("ShowHintsAtNextStart", Culture); }
        }
    }
}
