/*
 * Relays PropertyChanging from every item of an ObservableCollection through one event, passing
 * the item as sender. The constructor registers the current items and listens to the collection
 * via CollectionChangedEventManager; ReceiveWeakEvent routes collection changes to
 * OnCollectionChanged, which keeps item subscriptions in step, and item notifications to
 * OnItemChanging. _items holds a per-instance count keyed by reference, so duplicates share one
 * subscription that ends only when the final copy is removed. Dispose unsubscribes everything and
 * nulls m_collection and _items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using FentaVan.Events;
using FentaVan.Extensions;

namespace FentaVan.DataModel
{
    /// <summary>
    /// Defines the <see cref="ObservableCollectionPropertyChangingListener{T}" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObservableCollectionPropertyChangingListener<T> : INotifyPropertyChanging, IWeakEventListener, IDisposable
      where T : INotifyPropertyChanging
    {
        /// <summary>
        /// Defines the m_collection
        /// </summary>
        private ObservableCollection<T> m_collection;

        /// <summary>
        /// Defines the m_isDisposed
        /// </summary>
        private bool m_isDisposed;

        /// <summary>
        /// Defines the _items
        /// </summary>
        private Dictionary<T, int> _items = new Dictionary<T, int>(new ObjectIdentityComparer());

        /// <summary>
        /// Defines the PropertyChanging
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableCollectionPropertyChangingListener{T}"/> class.
        /// </summary>
        /// <param name="collection">The collection<see cref="ObservableCollection{T}"/></param>
        public ObservableCollectionPropertyChangingListener(ObservableCollection<T> collection)
        {
            m_collection = collection.ThrowIfNull(nameof(collection));
            // Items present at construction raise no Add event, so they are counted and subscribed
            // here.
            this.AddRange(collection);

            // Registering through the weak event manager leaves no strong handler from the
            // collection to this listener.
            CollectionChangedEventManager.AddListener(collection, this);
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        /// <param name="disposing">The disposing<see cref="bool"/></param>
        protected void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    // Decrements once for each copy in the collection, bringing every count to
                    // zero and dropping each item subscription before the fields are set to null.
                    this.RemoveRange(m_collection);
                    CollectionChangedEventManager.RemoveListener(m_collection, this);
                    m_collection = null;
                    _items = null;
                }
            }
            // Assigned outside the check, so later Dispose calls are no-ops.
            m_isDisposed = true;
        }

        /// <summary>
        /// The ReceiveWeakEvent
        /// </summary>
        /// <param name="managerType">The managerType<see cref="Type"/></param>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        /// <returns>The <see cref="bool"/></returns>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangingEventManager).IsAssignableFrom(managerType))
            {
                // Only instances still counted are relayed; a notification from an already removed
                // item returns false.
                if (this._items.ContainsKey((T)sender))
                {
                    this.OnItemChanging(sender, (PropertyChangingEventArgs)e);
                    return true;
                }
            }
            else if (typeof(CollectionChangedEventManager).IsAssignableFrom(managerType) && (m_collection == sender))
            {
                this.OnCollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The OnCollectionChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="NotifyCollectionChangedEventArgs"/></param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.AddRange(e.NewItems.Cast<T>());
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.RemoveRange(e.OldItems.Cast<T>());
                    break;
                // Adding before removing keeps an item replaced by itself subscribed: its count
                // goes 1 to 2 to 1.
                case NotifyCollectionChangedAction.Replace:
                    this.AddRange(e.NewItems.Cast<T>());
                    this.RemoveRange(e.OldItems.Cast<T>());
                    break;
                // A move changes order only, so no counts change.
                case NotifyCollectionChangedAction.Move:
                    //no-op
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A Reset carries no OldItems, so the counts are rebuilt from what the
                    // collection holds now.
                    this.Reset();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The OnItemChanging
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="PropertyChangingEventArgs"/></param>
        protected virtual void OnItemChanging(object sender, PropertyChangingEventArgs e)
        {
            // Reading the handler into a local once keeps the null check and the call on the same
            // delegate.
            var eh = this.PropertyChanging;
            if (eh != null)
            {
                eh(sender, e);
            }
        }

        /// <summary>
        /// The AddRange
        /// </summary>
        /// <param name="newItems">The newItems<see cref="IEnumerable{T}"/></param>
        private void AddRange(IEnumerable<T> newItems)
        {
            foreach (T newItem in newItems)
            {
                // For [A, A, B] the result is A at 2 and B at 1, with a single subscription per
                // item.
                if (_items.ContainsKey(newItem))
                {
                    _items[newItem]++;
                }
                else
                {
                    _items.Add(newItem, 1);
                    PropertyChangingEventManager.AddListener(newItem, this);
                }
            }
        }

        /// <summary>
        /// The RemoveRange
        /// </summary>
        /// <param name="oldItems">The oldItems<see cref="IEnumerable{T}"/></param>
        private void RemoveRange(IEnumerable<T> oldItems)
        {
            foreach (T oldItem in oldItems)
            {
                // Each old item must already be counted; a missing key makes the indexer throw
                // KeyNotFoundException.
                _items[oldItem]--;
                if (_items[oldItem] == 0)
                {
                    _items.Remove(oldItem);
                    PropertyChangingEventManager.RemoveListener(oldItem, this);
                }
            }
        }

        /// <summary>
        /// The Reset
        /// </summary>
        private void Reset()
        {
            // The key list is copied because removing entries during enumeration of the live keys
            // throws.
            foreach (var oldItem in _items.Keys. ToList())
            {
                PropertyChangingEventManager.RemoveListener(oldItem, this);
                _items.Remove(oldItem);
            }
            // Re-reads the collection so counts and subscriptions match it after the reset.
            this.AddRange(m_collection);
        }

        /// <summary>
        /// Defines the <see cref="ObjectIdentityComparer" />
        /// </summary>
        private class ObjectIdentityComparer : IEqualityComparer<T>
        {
            public bool Equals(T x, T y)
            {
                // Reference comparison: distinct objects that compare Equal through their own
                // override are still tracked one by one.
                return ((object)x) == ((object)y);
            }

            #region IEqualityComparer<T> Members

            /// <summary>
            /// GetHashCode
            /// </summary>
            /// <param name="obj">The T</param>
            /// <returns>The <see cref="int"/></returns>
            public int GetHashCode(T obj)
            {
                // The identity hash ignores any GetHashCode override and stays consistent with the
                // reference comparison in Equals.
                return RuntimeHelpers.GetHashCode(obj);
            }

            #endregion
        }
    }
}
