/*
 * Keeps a bound ObservableCollection<Object> and a Telerik DataControl's SelectedItems in step in
 * both directions. When the property is set, the change callback moves a cached CollectionChanged
 * handler from the old collection to the new one, and that handler pushes bound-collection edits
 * to the control. OnSelectionChanged copies control selection changes back into the collection.
 * Both directions remove old items before adding new ones and skip items already present or
 * absent. m_selectionChangedInProgress makes a nested SelectionChanged, raised while the
 * collection is being edited, return at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Xaml.Behaviors;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Controls.Behaviors
{
    public class MultiSelectionBehavior : Behavior<DataControl>
    {
        /// <summary>
        /// The default collection is created once in the metadata, so every behavior that never
        /// sets SelectedItems shares that instance. The change callback runs only when a value is
        /// actually set.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(ObservableCollection<Object>),
            typeof(MultiSelectionBehavior), new PropertyMetadata(new ObservableCollection<Object>(), PropertyChangedCallback));

        
        private bool m_selectionChangedInProgress = false;

        /// <summary>
        /// The handler is cached per behavior so that the exact delegate subscribed to the old
        /// collection is the one unsubscribed.
        /// </summary>
        private NotifyCollectionChangedEventHandler m_collectionChangedHandler;
        
        #region Constructor

        public MultiSelectionBehavior()
        {
        }
        #endregion

        public ObservableCollection<Object> SelectedItems
        {
            get => (ObservableCollection<Object>)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }


        private static void PropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            MultiSelectionBehavior behavior = (MultiSelectionBehavior)sender;
            if (behavior.m_collectionChangedHandler == null)
            {
                // The lambda passes the behavior, not the collection, as sender, so
                // SelectedItemsChanged can reach the associated control.
                behavior.m_collectionChangedHandler = (s, e) => SelectedItemsChanged(behavior, e);
            }
            NotifyCollectionChangedEventHandler handler = behavior.m_collectionChangedHandler;
            
            if (args.OldValue != null && typeof(ObservableCollection<Object>).IsAssignableFrom(args.OldValue.GetType()))
            {
                (args.OldValue as ObservableCollection<Object>).CollectionChanged -= handler;
            }

            if (args.NewValue != null && typeof(ObservableCollection<Object>).IsAssignableFrom(args.NewValue.GetType()))
            {
                (args.NewValue as ObservableCollection<Object>).CollectionChanged += handler;
            }
        }

        private static void SelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // The sender here is the behavior whose bound collection raised CollectionChanged; a
            // behavior that is not attached has no control to update.
            if (sender is MultiSelectionBehavior && ((MultiSelectionBehavior)sender).AssociatedObject != null)
            {
                MultiSelectionBehavior behavior = sender as MultiSelectionBehavior;
                // A Clear on the bound collection raises Reset with OldItems null, so nothing is
                // removed from the control in that case.
                var items = behavior.AssociatedObject.SelectedItems;

                if (e.OldItems != null)
                {
                    foreach (Object item in e.OldItems)
                    {
                        if (items.Contains(item))
                        {
                            items.Remove(item);
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (Object item in e.NewItems)
                    {
                        if (!items.Contains(item))
                        {
                            items.Add(item);
                        }
                    }
                }
            }
        }
        
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += new EventHandler<SelectionChangeEventArgs>(OnSelectionChanged);

        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SelectionChanged -= new EventHandler<SelectionChangeEventArgs>(OnSelectionChanged);
        }

        private void OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // This returns when the collection edits below feed back into the control and raise
            // SelectionChanged again.
            if (m_selectionChangedInProgress)
                return;

            m_selectionChangedInProgress = true;

            foreach (var removedItem in e.RemovedItems)
            {
                if (SelectedItems.Contains(removedItem))
                    SelectedItems.Remove(removedItem);
            }

            // The Contains check keeps an item already added from the bound side from appearing
            // twice.
            foreach (var addedItem in e.AddedItems)
            {
                if (!SelectedItems.Contains(addedItem))
                    SelectedItems.Add(addedItem);
            }

            m_selectionChangedInProgress = false;
        }
        
    }
}
