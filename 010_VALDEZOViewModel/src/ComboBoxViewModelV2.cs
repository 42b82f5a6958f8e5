/*
 * Drives a combo box from a plain sequence of T by wrapping each item in a
 * ComboBoxItemViewModelV2<T> with text and foreground and exposing the wrappers as the base
 * class's View. Assigning Items, or a change inside an observable Items collection, rebuilds the
 * whole view and keeps the current entry on SelectedItem if it is still present. Selection flows
 * both ways: the view's current item sets SelectedItem, and setting SelectedItem moves the view;
 * for reference-type items the setter's reference check ends that round trip.
 */
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace VALDEZO.ViewModel
{
    public class ComboBoxViewModelV2<T> : AbstractComboBoxViewModel, IWeakEventListener, FentaVan.Windows.ViewModels.IControlViewModel
    {
        private static readonly PropertyChangedEventArgs m_isVisibleArgs = EventExtensions.CreatePropertyChangedArgs<FentaVan.Windows.ViewModels.IControlViewModel>(o => o.IsVisible);

        private static readonly PropertyChangedEventArgs m_itemsArgs = new PropertyChangedEventArgs("Items");

        private static readonly PropertyChangedEventArgs m_selectedItemArgs = new PropertyChangedEventArgs("SelectedItem");

        private bool m_isVisible = true;

        private IEnumerable<T> m_items;

        private T m_selectedItem;

        /// <summary>
        /// Null when the parameterless constructor is used; getString then falls back to the item's
        /// own string form.
        /// </summary>
        private readonly Func<T, string> m_itemTextProvider;

        public ComboBoxViewModelV2()
        {
        }

        public ComboBoxViewModelV2(Func<T, string> itemTextProvider)
        {
            m_itemTextProvider = GuardExtensions.ThrowIfNull(() => itemTextProvider);
        }

        bool FentaVan.Windows.ViewModels.IControlViewModel.IsEnabled
        {
            get
            {
                return base.IsEnabled;
            }
            set
            {
                base.IsEnabled = value;
            }
        }

        public bool IsVisible
        {
            get => m_isVisible;
            set
            {
                if (!Equals(m_isVisible, value))
                {
                    m_isVisible = value;
                    firePropertyChangedEvent(m_isVisibleArgs);
                }
            }
        }

        public IEnumerable<T> Items
        {
            get => m_items;
            set
            {
                if (m_items != value)
                {
                    // Listens only when the sequence implements INotifyCollectionChanged, through
                    // a weak listener; the old collection is detached first so a replaced
                    // collection no longer triggers rebuilds.
                    if (m_items != null && typeof(INotifyCollectionChanged).IsAssignableFrom(m_items.GetType()))
                    {
                        CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged)m_items, this);
                    }

                    m_items = value;

                    if (m_items != null && typeof(INotifyCollectionChanged).IsAssignableFrom(m_items.GetType()))
                    {
                        CollectionChangedEventManager.AddListener((INotifyCollectionChanged)m_items, this);
                    }

                    // Rebuilds before notifying, so bindings to Items see a view that already
                    // matches. A null value yields an empty view.
                    createView();

                    firePropertyChangedEvent(m_itemsArgs);
                }
            }
        }

        public T SelectedItem
        {
            get => m_selectedItem;
            set
            {
                // Compares references, not values: for a reference type the same instance is a
                // no-op, while for a value type T each side is boxed separately, so every
                // assignment runs OnSelectedItemChanged.
                if ((object)m_selectedItem != (object)value)
                {
                    m_selectedItem = value;

                    OnSelectedItemChanged();
                }
            }
        }

        /// <summary>
        /// CurrentChanged events come from the view and CollectionChanged events from the Items
        /// collection; returning false tells the manager the event was not handled here.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(CurrentChangedEventManager).IsAssignableFrom(managerType))
            {
                OnViewCurrentChanged(sender, e);
                return true;
            }
            else if (typeof(CollectionChangedEventManager).IsAssignableFrom(managerType))
            {
                OnItemsChanged((IEnumerable<T>)sender, ((NotifyCollectionChangedEventArgs)e));
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override void OnViewCurrentChanged(object sender, EventArgs args)
        {
            var currentItem = (AbstractComboBoxItemViewModel)View.CurrentItem;
            SelectedItem = currentItem != null ? (T)currentItem.Content : default(T);
        }

        protected virtual void OnItemsChanged(IEnumerable<T> sender, NotifyCollectionChangedEventArgs args)
        {
            createView();
        }

        protected void createView()
        {
            // Copies Items into a new list, so the view is a snapshot: later changes to a
            // non-observable sequence stay invisible until Items is reassigned.
            var items = (m_items ?? Enumerable.Empty<T>()).ToList().ConvertAll(createComboBoxItem);

            View = CreateNewView(items, SelectedItem);
        }

        protected virtual ICollectionView CreateNewView(IEnumerable<AbstractComboBoxItemViewModel> items, T current)
        {
            // A new list each time gives a new default view, so each rebuild replaces View rather
            // than updating it.
            var result = CollectionViewSource.GetDefaultView(items);

            // Matches by object.Equals on the wrapped content: with Items a, b, c and SelectedItem
            // b, current moves to b's wrapper; with no match the view keeps its initial position.
            var currentItems = items.Where(item => object.Equals(item.Content, current));
            if (currentItems.Count() > 0)
                result.MoveCurrentTo(currentItems.First());

            return result;
        }

        protected virtual void OnSelectedItemChanged()
        {
            if (View != null)
            {
                // Same value-based lookup as CreateNewView; with no match the position is left
                // unchanged, yet the change is still announced.
                var currentItem = View.OfType<AbstractComboBoxItemViewModel>().Where(item => Equals(item.Content, SelectedItem));
                if (currentItem.Count() > 0)
                    View.MoveCurrentTo(currentItem.First());
            }

            firePropertyChangedEvent(m_selectedItemArgs);
        }

        protected virtual ComboBoxItemViewModelV2<T> createComboBoxItem(T content)
        {
            return new ComboBoxItemViewModelV2<T>()
            {
                Content = content,
                Text = getString(content),
                Foreground = getForeground(content),
            };
        }

        protected virtual string getString(T item)
        {
            if (m_itemTextProvider == null)
            {
                return $"{item}";
            }

            return m_itemTextProvider.Invoke(item);
        }

        protected virtual string getForeground(T item)
        {
            return "Black";
        }

        public void RefreshLanguage()
        {
            // Updates the existing wrappers in place instead of rebuilding, so the selection is
            // kept; it expects View to exist, which createView provides once Items is assigned.
            foreach (ComboBoxItemViewModelV2<T> item in View)
            {
                item.Text = getString(item.Content);
            }
        }
    }
}
