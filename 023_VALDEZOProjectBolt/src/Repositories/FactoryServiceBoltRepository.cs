/*
 * Presents the factory service's bolts as an observable sequence. Each enumeration calls
 * createBolts again and skips bolts without values. Each BoltsChanged event from the service is
 * passed on as a Reset CollectionChanged event.
 */
using VALDEZO.Contracts;
using VALDEZO.Data.Elements.Bolts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace VALDEZO.Project.Bolt.Repositories
{
    internal class FactoryServiceBoltRepository : IEnumerable<IBolt>, INotifyCollectionChanged
    {
        private readonly IFactoryService m_factoryService;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public FactoryServiceBoltRepository(IFactoryService factoryService)
        {
            if (factoryService == null)
            {
                throw new ArgumentNullException("FactoryService");
            }

            m_factoryService = factoryService;

            m_factoryService.BoltsChanged += OnBoltsChanged;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<IBolt> GetEnumerator()
        {
            // Nothing is cached here, so createBolts runs on every enumeration.
            var bolts = m_factoryService.createBolts();

            // Bolts whose Values is null are filtered out, so enumerated bolts always have Values.
            return bolts.Where(b => b.Values != null).GetEnumerator();
        }

        private void OnBoltsChanged(object sender, EventArgs e)
        {
            fireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void fireCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            CollectionChanged?.Invoke(this, args);
        }
    }
}
