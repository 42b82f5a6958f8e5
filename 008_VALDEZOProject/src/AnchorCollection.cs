/*
 * Holds Anchor objects and also serves as a list of IAnchor. Every interface member converts
 * incoming IAnchor values with InterfaceToClassExtensions.ToAnchor and hands them to the base
 * Collection<Anchor>. Adding, inserting, replacing, removing and clearing all end in the protected
 * overrides. Those overrides update the list first and then raise CollectionChanged, so listeners
 * see the new state.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    [Serializable]
    public class AnchorCollection : Collection<Anchor>, IAnchorCollection
    {
        /// <summary>
        /// Handlers are left out of serialization, so a deserialized collection starts with no
        /// listeners.
        /// </summary>
        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #region Ctor

        public AnchorCollection() { }

        #endregion Ctor

        #region Interface IAnchorCollection

        bool System.Collections.Generic.ICollection<IAnchor>.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reads return the stored Anchor; writes convert first and go through SetItem, which
        /// raises a Replace event.
        /// </summary>
        IAnchor System.Collections.Generic.IList<IAnchor>.this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                base[index] = InterfaceToClassExtensions.ToAnchor(value);
            }
        }

        /// <summary>
        /// Collection&lt;Anchor&gt;'s enumerator is returned as it is, which works because
        /// IEnumerator&lt;T&gt; is covariant.
        /// </summary>
        System.Collections.Generic.IEnumerator<IAnchor> System.Collections.Generic.IEnumerable<IAnchor>.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        void System.Collections.Generic.ICollection<IAnchor>.Add(IAnchor item)
        {
            base.Add(InterfaceToClassExtensions.ToAnchor(item));
        }

        /// <summary>
        /// Contains, Remove and IndexOf compare the converted Anchor, so matching follows Anchor's
        /// own equality.
        /// </summary>
        bool System.Collections.Generic.ICollection<IAnchor>.Contains(IAnchor item)
        {
            return base.Contains(InterfaceToClassExtensions.ToAnchor(item));
        }

        /// <summary>
        /// Only one-dimensional arrays are accepted, and a null array gets an ArgumentException.
        /// Items are written to array[arrayIndex + i] in collection order.
        /// </summary>
        void System.Collections.Generic.ICollection<IAnchor>.CopyTo(IAnchor[] array, int arrayIndex)
        {
            if ((array != null) && (array.Rank != 1))
            {
                throw new ArgumentException("Only single dimensional arrays are supported for the requested action.", nameof(array));
            }

            IAnchor[] qwery = array;
            if (qwery != null)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    qwery[arrayIndex + i] = this[i];
                }
            }
            else
            {
                throw new ArgumentException("Target array type is not compatible with the type of items in the collection.");
            }
        }

        bool System.Collections.Generic.ICollection<IAnchor>.Remove(IAnchor item)
        {
            return base.Remove(InterfaceToClassExtensions.ToAnchor(item));
        }

        int System.Collections.Generic.IList<IAnchor>.IndexOf(IAnchor item)
        {
            return base.IndexOf(InterfaceToClassExtensions.ToAnchor(item));
        }

        void System.Collections.Generic.IList<IAnchor>.Insert(int index, IAnchor item)
        {
            base.Insert(index, InterfaceToClassExtensions.ToAnchor(item));
        }

        #endregion Interface IAnchorCollection

        #region override members of Collection<Anchor>

        protected override void InsertItem(int index, Anchor item)
        {
            base.InsertItem(index, item);
            this.fireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        /// <summary>
        /// The item is read before removal so the Remove event can carry it.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            Anchor anchor = this[index];

            base.RemoveItem(index);
            this.fireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, anchor));
        }

        /// <summary>
        /// The Replace event carries the new item, the old one and the index.
        /// </summary>
        protected override void SetItem(int index, Anchor item)
        {
            Anchor anchor = this[index];

            base.SetItem(index, item);
            fireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, anchor, index));
        }

        /// <summary>
        /// Reset carries no items, so listeners must reread the whole collection.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();

            this.fireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        #region CollectionChanged-Event

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void fireCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, args);
            }
        }

        #endregion CollectionChanged-Event
    }
}
