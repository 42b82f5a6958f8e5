/*
 * Wraps the DirectoryInfo of one recent-places entry and adds the pin flag from RecentBase.
 * RecentFileListService builds one from the folder of each added file, and uses the two-argument
 * constructor when restoring saved pins.
 */
using System.ComponentModel;
using System.IO;

namespace FentaVan.IO
{
    public interface IRecentPlace : INotifyPropertyChanged
    {
        bool IsAttached { get; set; }

        DirectoryInfo DirectoryInfo { get; }
    }

    class RecentPlace : RecentBase, IRecentPlace
    {
        #region Constructors (2) 

        public RecentPlace(DirectoryInfo directoryInfo) 
        {
            DirectoryInfo = directoryInfo;
        }

        /// <summary>
        /// The IsAttached event raised here has no subscribers yet, so a restored pin is not
        /// persisted again.
        /// </summary>
        public RecentPlace(DirectoryInfo directoryInfo, bool isAttached) : this(directoryInfo)
        {
            IsAttached = isAttached;
        }

        #endregion Constructors 

        #region Properties (1) 

        // Public Properties (1) 

        public DirectoryInfo DirectoryInfo { get; private set; }

        #endregion Properties 
    }
}
