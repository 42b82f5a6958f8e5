/*
 * Base for recent documents and recent places. It holds the pin flag IsAttached and raises
 * PropertyChanged("IsAttached") only when the flag actually changes. RecentFileListService listens
 * to that event and persists right away, so pin toggles are saved at once, and its
 * DeleteAllNonpinned methods keep entries whose flag is true.
 */
using System.ComponentModel;

namespace FentaVan.IO
{
    /// <summary>
    /// Does not declare INotifyPropertyChanged itself; the interfaces of the derived classes do,
    /// and this event and IsAttached satisfy them.
    /// </summary>
    class RecentBase
    {
        #region Constructors (1) 

        public RecentBase()
        {
        }

        #endregion Constructors 

        #region Delegates and Events (1) 

        // Events (1) 

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Delegates and Events 

        #region Fields (1) 

        private bool isAttached = false;

        #endregion Fields 

        #region Properties (1) 

        // Public Properties (1) 

        public bool IsAttached
        {
            get
            {
                return isAttached;
            }
            set
            {
                // Reassigning the current value raises nothing, so it does not trigger a Persist
                // in the list service.
                if (isAttached != value)
                {
                    isAttached = value;
                    firePropertyChangedEvent("IsAttached");
                }
            }
        }

        #endregion Properties 

        #region Methods (1) 

        // Protected Methods (1) 

        protected void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Methods 
    }
}
