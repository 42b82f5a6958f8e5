using System;
using System.ComponentModel;
using System.Windows;

namespace FentaVan.WPF.Controls
{
    /// <summary>
    /// View model of a combo box: the items are shown through View, and a move of the view's
    /// current item is handed to OnViewCurrentChanged.
    /// </summary>
    public abstract class AbstractComboBoxViewModel : AbstractControlViewModel, IWeakEventListener
    {
        private static readonly PropertyChangedEventArgs m_viewArgs = new PropertyChangedEventArgs("View");

        private ICollectionView m_view;

        /// <summary>
        /// The collection view the combo box binds to; the listener moves from the old view to the new one.
        /// </summary>
        public ICollectionView View
        {
            get { return m_view; }
            protected set
            {
                if (m_view != value)
                {
                    if (m_view != null)
                        CurrentChangedEventManager.RemoveListener(m_view, this);

                    m_view = value;

                    if (m_view != null)
                        CurrentChangedEventManager.AddListener(m_view, this);

                    firePropertyChangedEvent(m_viewArgs);
                }
            }
        }

        /// <summary>
        /// Called when the current item of View changes.
        /// </summary>
        protected abstract void OnViewCurrentChanged(object sender, EventArgs args);

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(CurrentChangedEventManager).IsAssignableFrom(managerType))
            {
                OnViewCurrentChanged(sender, e);
                return true;
            }

            return false;
        }
    }
}
