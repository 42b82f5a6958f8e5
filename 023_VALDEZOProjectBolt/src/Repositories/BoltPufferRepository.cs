/*
 * Buffers a bolt sequence as a list snapshot, so repeated enumeration does not query the source
 * again. Setting Source takes the snapshot at once. If the source is observable, a new snapshot is
 * taken on each of its change notifications, and every new snapshot raises a Reset event.
 * Enumerating with no source yields an empty sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Bolt.Repositories
{
    internal class BoltPufferRepository<BoltType> : IEnumerable<BoltType>, INotifyCollectionChanged, IWeakEventListener where BoltType:IBolt
    {
        private IEnumerable<BoltType> m_source;
        /// <summary>
        /// Holds the List built by ToList, so enumeration stays stable even if the source would
        /// produce new items on each pass.
        /// </summary>
        private IEnumerable<BoltType> m_cache;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public BoltPufferRepository()
        {
        }
        
        public IEnumerable<BoltType> Source
        {
            get => m_source;
            set
            {
                // Only a different reference unsubscribes, resubscribes and rebuilds; assigning
                // the same source again keeps the old snapshot.
                if (m_source != value)
                {
                    if (m_source != null && m_source is INotifyCollectionChanged)
                    {
                        CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged)m_source, this);
                    }

                    m_source = value;
                    if (m_source == null)
                    {
                        // Clearing the source clears the snapshot, which raises Reset only if a
                        // snapshot existed.
                        Cache = null;
                    }
                    else
                    {
                        // Only an observable source is listened to, so the cache of a
                        // non-observable source is not rebuilt on its later changes.
                        if (m_source is INotifyCollectionChanged)
                        {
                            CollectionChangedEventManager.AddListener((INotifyCollectionChanged)m_source, this);
                        }
                        Cache = buildCache(m_source);
                    }
                }
            }
        }

        public IEnumerable<BoltType> Cache
        {
            get => m_cache;
            set
            {
                // A fresh ToList is always a new reference, so every rebuild from a source raises
                // Reset even when the contents are equal.
                if (m_cache != value)
                {
                    m_cache = value;
                    fireReset();
                }
            }
        }
        

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<BoltType> GetEnumerator()
        {
            if (Cache == null)
            {
                return new List<BoltType>().GetEnumerator();
            }
            else
            {
                return Cache.GetEnumerator();
            }
        }


        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Requires an exact type match, unlike the IsAssignableFrom checks elsewhere, so
            // events from a derived manager type are not handled.
            if (Equals(managerType, typeof(CollectionChangedEventManager)))
            {
                if (sender == m_source)
                {
                    // Every notification, whatever its action, rebuilds the whole snapshot.
                    Cache = buildCache(m_source);
                    return true;
                }
            }


            return false;
        }

        protected IEnumerable<BoltType> buildCache(IEnumerable<BoltType> source)
        {
            return source.ToList();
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
