/*
 * Wraps the FileInfo of one recent-documents entry and adds the pin flag from RecentBase.
 */
using System.IO;
using System.ComponentModel;

namespace FentaVan.IO
{
    public interface IRecentDocument : INotifyPropertyChanged
    {
        bool IsAttached { get; set; }

        FileInfo FileInfo { get; }
    }

    class RecentDocument : RecentBase, IRecentDocument
    {
        #region Constructors (2) 

        public RecentDocument(FileInfo fileInfo)
        {
            FileInfo = fileInfo;
        }

        /// <summary>
        /// Restore uses this constructor. The IsAttached event fires before anyone subscribes, so
        /// restoring a pin does not persist again.
        /// </summary>
        public RecentDocument(FileInfo fileInfo, bool isAttached): this(fileInfo)
        {
            IsAttached = isAttached;
        }

        #endregion Constructors 

        #region Properties (1) 

        // Public Properties (1) 

        public FileInfo FileInfo { get; private set; }

        #endregion Properties 
    }
}
