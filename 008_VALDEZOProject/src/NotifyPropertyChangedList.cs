/*
 * Wraps a private list of observable items and re-raises their change events as its own, prefixing
 * each property name with the item's current index, such as "[2].Width". Operations that change
 * the size raise a ".Count" changing notification first and then a changed notification with the
 * old and new counts. Items get both handlers attached as they enter through Add, Insert or
 * AddRange and detached as they leave through Remove, RemoveAt, RemoveRange or Clear.
 * Serialization stores items under their position as key, and the XML output joins each item's own
 * XML values in list order.
 */
namespace VALDEZO.Project
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;

    using FentaVan.Extensions;

    using SellaVia.Data;

    using VALDEZO.Contracts;

    [Serializable]
    internal class NotifyPropertyChangedList<T> : NotifyPropertyChanged, INotifyPropertyChangedList<T>
        where T : class, INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Backing store for every member; all reads and writes go through it, and the handlers
        /// attached to its items keep the forwarded notifications in step with it.
        /// </summary>
        private List<T> internalList = new List<T>();

        #region construction

        public NotifyPropertyChangedList() : base()
        {
        }

        /// <summary>
        /// Rebuilds the list from the stored entries, adding each value that is a T through Add so
        /// its handlers get attached; entries of other types are skipped.
        /// </summary>
        protected NotifyPropertyChangedList(SerializationInfo info, StreamingContext context)
        {
            var infoEnumerator = info.GetEnumerator();
            while (infoEnumerator.MoveNext())
            {
                var entry = infoEnumerator.Current;
                if (entry.Value is T)
                {
                    this.Add((T)entry.Value);
                }
            }
        }

        #endregion construction

        #region IList<T> Members

        public int IndexOf(T item)
        {
            return this.internalList.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            // Announced before the insert; the changed call below passes the count before and
            // after, for example 4 and 5.
            this.firePropertyChanging(".Count");

            this.internalList.Insert(index, item);

            item.PropertyChanging += this.item_PropertyChanging;
            item.PropertyChanged += this.item_PropertyChanged;

            this.firePropertyChanged(".Count", this.internalList.Count - 1, this.internalList.Count);
        }

        public void RemoveAt(int index)
        {
            // An index outside 0 to Count - 1, including any index on an empty list, is ignored
            // with no notification.
            if ((index < 0) || (index > this.internalList.Count - 1))
            {
                return;
            }

            var item = this.internalList[index];
            item.PropertyChanging -= this.item_PropertyChanging;
            item.PropertyChanged -= this.item_PropertyChanged;

            this.internalList.RemoveAt(index);

            // Count + 1 restores the size before removal, so removing from 3 items reports 3 and
            // 2.
            this.firePropertyChanged(".Count", this.internalList.Count + 1, this.internalList.Count);
        }

        public T this[int index]
        {
            get => this.internalList[index];
            set => this.internalList[index] = value;
        }

        #endregion IList<T> Members

        #region ICollection<T> Members

        public void Add(T item)
        {
            this.firePropertyChanging(".Count");

            this.internalList.Add(item);

            item.PropertyChanging += this.item_PropertyChanging;
            item.PropertyChanged += this.item_PropertyChanged;

            this.firePropertyChanged(".Count", this.internalList.Count - 1, this.internalList.Count);
        }

        public void Clear()
        {
            // An empty list returns early, so clearing it raises no notifications.
            if (this.internalList.Count == 0)
            {
                return;
            }

            this.firePropertyChanging(".Count");

            // Handlers are detached before the list is emptied, while the items can still be
            // reached by index.
            for (var i = 0; i < this.internalList.Count; i++)
            {
                this.internalList[i].PropertyChanging -= this.item_PropertyChanging;
                this.internalList[i].PropertyChanged -= this.item_PropertyChanged;
            }

            // The old count is saved so the changed notification can report it, for example 6 and
            // 0.
            var count = this.internalList.Count;
            this.internalList.Clear();

            this.firePropertyChanged(".Count", count, this.internalList.Count);
        }

        public bool Contains(T item)
        {
            return this.internalList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.internalList.CopyTo(array, arrayIndex);
        }

        public int Count => this.internalList.Count;

        public bool IsReadOnly => false;

        public bool Remove(T item)
        {
            // Checking first means an absent item returns false without raising any notification.
            if (!this.internalList.Contains(item))
            {
                return false;
            }

            this.firePropertyChanging(".Count");

            item.PropertyChanging -= this.item_PropertyChanging;
            item.PropertyChanged -= this.item_PropertyChanged;

            var removed = this.internalList.Remove(item);
            if (removed)
            {
                this.firePropertyChanged(".Count", this.internalList.Count + 1, this.internalList.Count);
            }

            return removed;
        }

        #endregion ICollection<T> Members

        #region IEnumerable<T> Members

        /// <summary>
        ///     Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns> A <see cref="T:System.Collections.IEnumerator" /> that can be used to iterate through the collection. </returns>
        public IEnumerator<T> GetEnumerator()
        {
            return this.internalList.GetEnumerator();
        }

        /// <summary>
        ///     Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns> A <see cref="T:System.Collections.IEnumerator" /> that can be used to iterate through the collection. </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.internalList.GetEnumerator();
        }

        #endregion IEnumerable<T> Members

        #region IDataXMLValues Members

        /// <summary>
        ///     Gets the XML values.
        /// </summary>
        /// <returns> </returns>
        public string GetXMLValues()
        {
            var xmlValueBuilder = new StringBuilder();
            for (var i = 0; i < this.internalList.Count; i++)
            {
                xmlValueBuilder.Append(this.internalList[i].GetXMLValues());
            }

            return xmlValueBuilder.ToString();
        }

        /// <summary>
        ///     Sets the XML values.
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public void SetXMLValues(XmlNode xmlNode)
        {
            throw new NotSupportedException();
        }

        #endregion IDataXMLValues Members

        #region member support

        /// <summary>
        ///     Adds the range.
        /// </summary>
        /// <param name="items"> The items. </param>
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            var count = this.Count;
            // count keeps the starting size and fireCount grows by one per added item; with 3
            // items and 2 added, the notification reports 3 and 5.
            var fireCount = this.Count;

            // Raised even when items is empty, while the changed notification below is raised only
            // if something was added.
            this.firePropertyChanging(".Count");

            foreach (var item in items)
            {
                this.internalList.Add(item);
                fireCount++;

                // Null entries are still added and counted but get no handlers.
                if (item != null)
                {
                    item.PropertyChanging += this.item_PropertyChanging;
                    item.PropertyChanged += this.item_PropertyChanged;
                }
            }

            if (fireCount != count)
            {
                this.firePropertyChanged(".Count", count, fireCount);
            }
        }

        /// <summary>
        ///     Removes the range.
        /// </summary>
        /// <param name="items"> The items. </param>
        public void RemoveRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            var count = this.Count;
            // fireCount drops by one for each item actually found and removed; with 5 items and 2
            // of them found, it reports 5 and 3.
            var fireCount = this.Count;

            this.firePropertyChanging(".Count");

            foreach (var item in items)
            {
                // List.Remove takes out only the first equal item, so naming an item twice removes
                // two occurrences if the list holds two; items not found are skipped.
                if (this.internalList.Remove(item))
                {
                    fireCount--;

                    if (item != null)
                    {
                        item.PropertyChanging -= this.item_PropertyChanging;
                        item.PropertyChanged -= this.item_PropertyChanged;
                    }
                }
            }

            if (fireCount != count)
            {
                this.firePropertyChanged(".Count", count, fireCount);
            }
        }

        #endregion member support

        #region ISerializable

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The runtime type is recorded, so the data names the derived type when a subclass is
            // serialized.
            info.SetType(this.GetType());

            for (var i = 0; i < this.internalList.Count; i++)
            {
                // The key is the item's position in the list, so duplicate items get distinct keys.
                info.AddValue(i.ToString(), this.internalList[i]);
            }
        }

        #endregion ISerializable

        private void item_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // IndexOf gives the first position of the sender, or -1 if it is not a T in the list,
            // and that index becomes the path prefix: a change to "Width" on the item at 2 is
            // raised as "[2].Width".
            var i = this.internalList.IndexOf(sender as T);
            this.firePropertyChanging($"[{i}].{e.PropertyName}");
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var i = this.internalList.IndexOf(sender as T);

            // The original event arguments are passed along with the indexed path.
            this.firePropertyChanged($"[{i}].{e.PropertyName}", e);
        }
    }
}
