/*
 * Lazily creates one shared load/save service and one shared recent-file list, and keeps them in
 * static fields for the life of the process. LoadSaveService's own field initializer calls
 * GetRecentFileListService, so every load/save service shares the same recent list.
 */
namespace FentaVan.IO
{
    public class Factory
    {
        #region Fields (2) 

        private static ILoadSaveService loadSaveService;

        private static IRecentFileListService recentFileListService;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static ILoadSaveService GetLoadSaveService()
        {
            if (loadSaveService == null)
            {
                loadSaveService = new LoadSaveService();
            }
            return loadSaveService;
        }

        /// <summary>
        /// The document is used only when this call creates the service. If a service already
        /// exists, the argument is ignored and the existing instance is returned, so call Init on
        /// it to switch documents.
        /// </summary>
        public static ILoadSaveService GetLoadSaveService(ILoadSaveDocument loadSaveDocument)
        {
            if (loadSaveService == null)
            {
                loadSaveService = new LoadSaveService(loadSaveDocument);
            }
            return loadSaveService;
        }

        public static IRecentFileListService GetRecentFileListService()
        {
            if (recentFileListService == null)
            {
                recentFileListService = new RecentFileListService();
            }
            return recentFileListService;
        }

        #endregion Methods 
    }
}
