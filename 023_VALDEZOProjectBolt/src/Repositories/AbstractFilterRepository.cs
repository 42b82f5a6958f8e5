/*
 * Base class for live, filtered views over a bolt sequence. Subclasses supply only Predicade.
 * Enumeration applies it lazily to the source on every pass, so results follow the current source
 * and filter values. The constructor subscribes weakly to the source if it is observable, and to
 * every property of the filter model. Any such notification becomes a Reset CollectionChanged
 * event so that bound views re-enumerate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using VALDEZO.Project.Bolt.Filter.Model;

namespace VALDEZO.Project.Bolt.Repositories
{
    internal abstract class AbstractFilterRepository<BoltType,FilterType> : IEnumerable<BoltType>, INotifyCollectionChanged, IWeakEventListener
        where BoltType : IBolt
        where FilterType : AbstractFilterModel
    {
        private readonly IEnumerable<BoltType> m_source;
        private readonly FilterType m_filter;


        /// <summary>
        /// The Predicade-Method checks whether a Bolt meets 
        /// the criteria of the filter.
        /// </summary>
        /// <param name="bolt">
        /// The bolt that should be tested
        /// </param>
        /// <param name="filter">
        /// The filter whose criteria should be tested.
        /// </param>
        /// <returns>
        /// Returns true, when the bolt meets the filter criteria.
        /// Returns false otherwise.
        /// </returns>
        protected abstract bool Predicade(BoltType bolt, FilterType filter);

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public AbstractFilterRepository(IEnumerable<BoltType> source, FilterType filter)
        {
            m_source = source.ThrowIfNull(nameof(source));
            // Checks the runtime type, so a source typed only as IEnumerable still gets change
            // tracking when it is observable.
            if (typeof(INotifyCollectionChanged).IsAssignableFrom(m_source.GetType()))
            {
                CollectionChangedEventManager.AddListener((INotifyCollectionChanged)m_source,this);
            }

            m_filter = filter.ThrowIfNull(nameof(filter));
            // An empty property name subscribes to changes of every filter property.
            PropertyChangedEventManager.AddListener(filter, this, string.Empty);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<BoltType> GetEnumerator()
        {
            // Nothing is cached: each enumeration walks the whole source and calls Predicade once
            // per bolt.
            return m_source.Where(bolt => Predicade(bolt, m_filter)).GetEnumerator();
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(CollectionChangedEventManager).IsAssignableFrom(managerType))
            {
                if (sender == m_source)
                {
                    // A Reset is raised instead of item events because the filtered positions of
                    // changed items are not tracked.
                    fireReset();
                    return true;
                }
            }
            else if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                if (sender == m_filter)
                {
                    fireReset();
                    return true;
                }
            }

            return false;
        }

        private void fireCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            CollectionChanged?.Invoke(this, args);
        }

        private void fireReset()
        {
            NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            fireCollectionChanged(args);
        }
    }
}
