/*
 * Relays PropertyChanged from every item of an ObservableCollection through one event, with the
 * item itself as sender. The constructor subscribes to the current items and, through
 * CollectionChangedEventManager, to the collection; ReceiveWeakEvent then sends collection changes
 * to OnCollectionChanged, which adjusts item subscriptions, and item changes to OnItemChanged,
 * which re-raises them. _items counts how often each instance appears, keyed by reference, so an
 * item held twice is subscribed once and unsubscribed only when its last copy leaves. Dispose
 * removes every subscription and nulls m_collection and _items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using FentaVan.Extensions;

namespace FentaVan.DataModel
{
    /// <summary>
    /// Defines the <see cref="ObservableCollectionPropertyChangedListener{T}" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObservableCollectionPropertyChangedListener<T> : INotifyPropertyChanged, IWeakEventListener, IDisposable
      where T : INotifyPropertyChanged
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
        /// Defines the m_propertyName
        /// </summary>
        private readonly string m_propertyName;

        /// <summary>
        /// Defines the _items
        /// </summary>
        private Dictionary<T, int> _items = new Dictionary<T, int>(new ObjectIdentityComparer());

        /// <summary>
        /// Defines the PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableCollectionPropertyChangedListener{T}"/> class.
        /// </summary>
        /// <param name="collection">The collection<see cref="ObservableCollection{T}"/></param>
        /// <param name="propertyName">The propertyName<see cref="string"/></param>
        public ObservableCollectionPropertyChangedListener(ObservableCollection<T> collection, string propertyName = "")
        {
            m_collection = collection.ThrowIfNull(nameof(collection));
            // A null name is stored as empty; PropertyChangedEventManager treats an empty name as
            // every property, and any other name limits relaying to that one property.
            m_propertyName = propertyName ?? "";
            // Items already in the collection raise no Add event, so they are counted and
            // subscribed here.
            AddRange(collection);

            // The weak event manager keeps no strong reference from the collection to this
            // listener.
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
                    // Decrements each current item's count once per copy, so every count reaches
                    // zero and every item subscription is removed before the fields are cleared.
                    this.RemoveRange(m_collection);
                    CollectionChangedEventManager.RemoveListener(m_collection, this);
                    m_collection = null;
                    _items = null;
                }
            }
            // Set outside the check, so a second Dispose call does nothing.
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
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                // Only instances still counted are relayed; an event from an item already removed
                // returns false.
                if (this._items.ContainsKey((T)sender))
                {
                    this.OnItemChanged(sender, (PropertyChangedEventArgs)e);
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
                // New items are added before old ones are removed, so an item replaced by itself
                // keeps its subscription: A's count goes 1 to 2 to 1.
                case NotifyCollectionChangedAction.Replace:
                    this.AddRange(e.NewItems.Cast<T>());
                    this.RemoveRange(e.OldItems.Cast<T>());
                    break;
                // Moving changes positions only, so counts stay the same.
                case NotifyCollectionChangedAction.Move:
                    //no-op
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A Reset (for example from Clear) carries no OldItems, so all counts are
                    // rebuilt from the collection's present contents.
                    this.Reset();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The OnItemChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="PropertyChangedEventArgs"/></param>
        protected virtual void OnItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // The handler is read into a local once, so a handler removed after the null check is
            // still invoked safely.
            var eh = this.PropertyChanged;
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
                // For a collection [A, A, B] this ends with A at 2 and B at 1, with one
                // subscription each.
                if (_items.ContainsKey(newItem))
                {
                    _items[newItem]++;
                }
                else
                {
                    _items.Add(newItem, 1);
                    PropertyChangedEventManager.AddListener(newItem, this, m_propertyName);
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
                // Every old item must already be a key; the indexer throws KeyNotFoundException
                // otherwise.
                _items[oldItem]--;
                if (_items[oldItem] == 0)
                {
                    _items.Remove(oldItem);
                    PropertyChangedEventManager.RemoveListener(oldItem, this, m_propertyName);
                }
            }
        }

        /// <summary>
        /// The Reset
        /// </summary>
        private void Reset()
        {
            // Keys are copied first, because removing entries while enumerating the live key
            // collection throws.
            foreach (var oldItem in _items.Keys.ToList())
            {
                PropertyChangedEventManager.RemoveListener(oldItem, this, m_propertyName);
                _items.Remove(oldItem);
            }
            // Re-reads the collection so counts match it again after the reset.
            AddRange(m_collection);
        }

        /// <summary>
        /// Defines the <see cref="ObjectIdentityComparer" />
        /// </summary>
        private class ObjectIdentityComparer : IEqualityComparer<T>
        {
            public bool Equals(T x, T y)
            {
                // Compares by reference, so two distinct objects that are Equal by their own
                // override are still tracked and subscribed separately.
                return ((object)x) == ((object)y);
            }

            #region IEqualityComparer<T> Members

            public int GetHashCode(T obj)
            {
                // Uses the identity hash, ignoring any GetHashCode override, to stay consistent
                // with the reference comparison in Equals.
                return RuntimeHelpers.GetHashCode(obj);
            }

            #endregion
        }
    }
}
