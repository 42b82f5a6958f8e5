/*
 * Typed combo box view model that turns a source sequence into a view of item wrappers and keeps
 * the view's current item and SelectedItem in step in both directions. Setting Items swaps the
 * weak collection-change subscription and rebuilds the view, and a collection change rebuilds it
 * again, carrying the selection over by content equality. A move of the current item is copied
 * into SelectedItem, and setting SelectedItem moves the view to the first wrapper with equal
 * content. Subclasses shape the wrappers through createComboBoxItem, getString and getForeground.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using FentaVan.WPF.Controls;

namespace VALDEZO.ViewModel
{
	public class ComboBoxViewModel<T> : AbstractComboBoxViewModel 
		, IWeakEventListener
	{
		private static readonly PropertyChangedEventArgs m_itemsArgs = new PropertyChangedEventArgs("Items");
		private static readonly PropertyChangedEventArgs m_selectedItemArgs = new PropertyChangedEventArgs("SelectedItem");

		private IEnumerable<T> m_items;
		private T m_selectedItem;

		public ComboBoxViewModel()
		{
		}

		public IEnumerable<T> Items
		{
			get
			{
				return m_items;
			}
			set
			{
				if (m_items != value)
				{
					// Only sources that raise collection changes are subscribed, and weakly, so a
					// long-lived source does not keep this view model alive.
					if (m_items != null && typeof(INotifyCollectionChanged).IsAssignableFrom(m_items.GetType()))
					{
						CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged)m_items, this);
					}

					m_items = value;

					if (m_items != null && typeof(INotifyCollectionChanged).IsAssignableFrom(m_items.GetType()))
					{
						CollectionChangedEventManager.AddListener((INotifyCollectionChanged)m_items, this);
					}

					// Rebuilding before raising the event means listeners already see the new
					// View; a null Items yields an empty View.
					createView();
					firePropertyChangedEvent(m_itemsArgs);
				}
			}
		}

		public T SelectedItem
		{
			get
			{
				return m_selectedItem;
			}
			set
			{
				// For a value-type T both sides are boxed separately, so this test is true on
				// every assignment and every assignment notifies; for reference types it compares
				// identity.
				if (!object.ReferenceEquals(m_selectedItem, value))
				{
					m_selectedItem = value;
					OnSelectedItemChanged();
				}
			}
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Current-item moves come from the view; collection changes come from Items, whose
			// sender is cast back to the item sequence.
			if (typeof(System.ComponentModel.CurrentChangedEventManager).IsAssignableFrom(managerType))
			{
				OnViewCurrentChanged(sender, e);
				return true;
			}

			if (typeof(System.Collections.Specialized.CollectionChangedEventManager).IsAssignableFrom(managerType))
			{
				OnItemsChanged((IEnumerable<T>)sender, (NotifyCollectionChangedEventArgs)e);
				return true;
			}

			return false;
		}

		protected override void OnViewCurrentChanged(object sender, EventArgs args)
		{
			// An empty view or no current item sets SelectedItem to the default of T.
			var item = (AbstractComboBoxItemViewModel)View.CurrentItem;
			SelectedItem = (item is null) ? default(T) : (T)item.Content;
		}

		protected virtual void OnItemsChanged(IEnumerable<T> sender, NotifyCollectionChangedEventArgs args)
		{
			createView();
		}

		protected void createView()
		{
			var itemsViewModel = (m_items ?? Enumerable.Empty<T>()).ToList().ConvertAll(createComboBoxItem);

			View = CreateNewView(itemsViewModel, SelectedItem);
		}

		protected virtual ICollectionView CreateNewView(IEnumerable<AbstractComboBoxItemViewModel> items, T current)
		{
			var view = CollectionViewSource.GetDefaultView(items);

			// Matching uses content equality because the wrappers were just created; with no match
			// the view keeps its default position.
			var newCurrentList = items.Where(item => object.Equals(item.Content, current));
			if (newCurrentList.Count() > 0)
			{
				view.MoveCurrentTo(newCurrentList.First());
			}

			return view;
		}

		protected virtual void OnSelectedItemChanged()
		{
			if (View != null)
			{
				// Without a matching wrapper the view stays where it is, but the SelectedItem
				// notification is still raised.
				var newCurrentList = View.OfType<AbstractComboBoxItemViewModel>().Where(item => object.Equals(item.Content, SelectedItem));
				if (newCurrentList.Count() > 0)
				{
					View.MoveCurrentTo(newCurrentList.First());
				}
			}

			firePropertyChangedEvent(m_selectedItemArgs);
		}

		protected virtual ComboBoxItemViewModel<T> createComboBoxItem(T content)
		{
			return new ComboBoxItemViewModel<T>
			{
				Content = content,
				Text = getString(content),
				Foreground = getForeground(content)
			};
		}

		protected virtual string getString(T item)
		{
			return $"{item}";
		}

		protected virtual string getForeground(T item)
		{
			return "Black";
		}

		internal void RefreshLanguage()
		{
			// Only texts are recomputed in place; foregrounds and the view itself stay as they
			// are.
			foreach (ComboBoxItemViewModel<T> item in View.SourceCollection)
			{
				item.Text = getString(item.Content);
			}
		}
	}
}
