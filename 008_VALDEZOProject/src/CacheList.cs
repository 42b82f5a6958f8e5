namespace VALDEZO.Project
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Windows;

    using FentaVan.Extensions;

    /// <summary>
    ///     Represents a strongly typed list of objects that is wrapped around an <see cref="IEnumerable{T}"/>. Once the
    ///     source list is of type <see cref="INotifyCollectionChanged"/> the <see cref="CacheList{T}"/>
    ///     listens for changes and tries to synchronizes them.
    ///     The benefit of this list is to work with cached enumerations, while the bnefit of wrapping <see cref="INotifyCollectionChanged"/> sources is to stay in
    ///     sync if possible.
    /// </summary>
    /// <typeparam name="T"> The list item type. </typeparam>
    internal class CacheList<T> : List<T>, IWeakEventListener, INotifyCollectionChanged
    {
        private readonly IEnumerable<T> m_source;

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheList{T}"/> class.
        /// The source must not be <see langword="null"/>.
        /// </summary>
        /// <param name="source">The source enumeration.</param>
        public CacheList(IEnumerable<T> source)
        {
            this.m_source = source.ThrowIfNull(nameof(source));

            // Only sources that raise change notifications are subscribed; any other source is
            // copied once and never refreshed.
            if (typeof(INotifyCollectionChanged).IsAssignableFrom(this.m_source.GetType()))
            {
                // The weak event manager keeps the source from holding this list alive after it is
                // no longer used elsewhere.
                CollectionChangedEventManager.AddListener((INotifyCollectionChanged)this.m_source, this);
            }

            // The snapshot is taken after subscribing, so a change raised in between also triggers
            // a resync.
            this.AddRange(source);
        }

        /// <summary>
        /// Triggered when the underlying list changed
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Called by the underlying list once it gets updated
        /// </summary>
        /// <param name="managerType"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Returning false for events from another manager or sender tells the manager they
            // were not handled here.
            if (typeof(CollectionChangedEventManager).IsAssignableFrom(managerType))
            {
                if (sender == this.m_source)
                {
                    // Any change of any kind rebuilds the whole copy, so listeners always get a
                    // Reset instead of a detailed change.
                    this.Clear();
                    this.AddRange(this.m_source);

                    this.fireReset();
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
            var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            this.fireCollectionChanged(args);
        }
    }
}
