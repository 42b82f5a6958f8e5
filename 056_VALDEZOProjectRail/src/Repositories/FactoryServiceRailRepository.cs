/*
 * Exposes the rails produced by a factory service as a collection that raises collection-change
 * notifications. Every enumeration asks the service to create the rails again. Any RailsChanged
 * event from the service is forwarded as a single Reset notification, so listeners re-read the
 * whole sequence rather than applying item-level changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Rail.Repositories
{
    internal class FactoryServiceRailRepository : IEnumerable<IRail>, INotifyCollectionChanged
    {
        #region Fields

        private readonly IFactoryService m_factoryService;

        #endregion Fields

        #region Events

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #endregion Events

        #region Constructors

        public FactoryServiceRailRepository(IFactoryService factoryService)
        {
            if (factoryService == null)
                throw new ArgumentNullException("FactoryService");
            m_factoryService = factoryService;
            // This subscription turns the service's RailsChanged event into CollectionChanged. The
            // repository keeps no copy of the rails itself.
            m_factoryService.RailsChanged += OnRailsChanged;
        }

        #endregion Constructors

        #region Methods

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region INotifyEnumerable Members

        public IEnumerator<IRail> GetEnumerator()
        {
            return m_factoryService.createRails().GetEnumerator();
        }

        private void OnRailsChanged(object sender, EventArgs e)
        {
            fireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void fireCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // handler list.
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null) handler(this, args);
        }

        #endregion INotifyEnumerable Members

        #endregion Methods
    }
}
