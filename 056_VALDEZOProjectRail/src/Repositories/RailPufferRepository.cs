/*
 * Keeps a sorted snapshot of another rail sequence and republishes it as a notifying collection.
 * Assigning Source detaches the weak collection-change listener from the old source. It then
 * attaches one to the new source when that source supports INotifyCollectionChanged, and rebuilds
 * Cache. Later change events from that source rebuild Cache again. Cache is a list ordered by rail
 * profile, and every replacement of it raises a Reset, so consumers re-enumerate the whole
 * snapshot instead of applying item changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Rail.Repositories
{
    internal class RailPufferRepository : IEnumerable<IRail>, INotifyCollectionChanged, IWeakEventListener
    {
        #region Fields

        /// <summary>
        /// Shared by all instances and used only as the comparer for the ordering key when the
        /// cache is built.
        /// </summary>
        private static readonly RailProfileComparer m_profileComparer = new RailProfileComparer();

        private IEnumerable<IRail> m_source;

        private IEnumerable<IRail> m_cache;

        #endregion Fields

        #region Events

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #endregion Events

        #region Constructors

        public RailPufferRepository()
        {
        }

        #endregion Constructors

        #region Properties

        public IEnumerable<IRail> Source
        {
            get { return m_source; }
            set
            {
                // Reassigning the same source does nothing, so no listener is added twice and no
                // rebuild or Reset happens.
                if (m_source != value)
                {
                    if (m_source != null &&
                        m_source is INotifyCollectionChanged)
                    {
                        CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged) m_source, this);
                    }
                    m_source = value;
                    // A null source clears the cache, which then enumerates as empty, and fires
                    // Reset through the Cache setter.
                    if (m_source == null)
                        Cache = null;
                    else
                    {
                        if (m_source is INotifyCollectionChanged)
                            CollectionChangedEventManager.AddListener((INotifyCollectionChanged) m_source, this);
                        Cache = buildCache(m_source);
                    }
                }
            }
        }

        public IEnumerable<IRail> Cache
        {
            get { return m_cache; }
            set
            {
                // This is a reference comparison, and each rebuild produces a new list, so a
                // rebuild raises Reset even when its content is unchanged.
                if (m_cache != value)
                {
                    m_cache = value;
                    fireReset();
                }
            }
        }

        #endregion Properties

        #region Methods

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<IRail> GetEnumerator()
        {
            // Before any source is set, enumeration yields an empty sequence instead of failing on
            // a null cache.
            if (Cache == null)
                return new List<IRail>().GetEnumerator();
            return Cache.GetEnumerator();
        }

        #region Collection handling

        #region IWeakEventListener Members

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Events from a source that is no longer current, or from another event manager, are
            // reported as not handled.
            if (Equals(managerType, typeof (CollectionChangedEventManager))
                && sender == m_source)
            {
                Cache = buildCache(m_source);
                return true;
            }
            return false;
        }

        #endregion IWeakEventListener Members

        protected IEnumerable<IRail> buildCache(IEnumerable<IRail> source)
        {
            // OrderBy is a stable sort, so rails with equal profiles keep their source order.
            // ToList fixes the snapshot, so later source changes appear only after the next
            // rebuild.
            return source.OrderBy(r => r.Profile, m_profileComparer).ToList();
        }

        private void fireCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null) handler(this, args);
        }

        private void fireReset()
        {
            var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            fireCollectionChanged(args);
        }

        #endregion Collection handling

        #endregion Methods
    }
}
