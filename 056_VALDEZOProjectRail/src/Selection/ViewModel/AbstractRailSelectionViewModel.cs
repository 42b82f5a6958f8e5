/*
 * Base view model for a list of rails the user picks from. Setting Items wraps each rail in an
 * EntryController, sorts the entries by RailType and builds a collection view over them. The
 * view's current item and SelectedItem are kept in step in both directions. Weak listeners rebuild
 * the view when an observable Items collection changes, and reload the header and revalidate
 * entries when the UI culture changes.
 */
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using VALDEZO.Project.Rail.Selection.ViewModel.Entry;
using VALDEZO.Windows.Commands;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace VALDEZO.Project.Rail.Selection.ViewModel
{
  internal abstract class AbstractRailSelectionViewModel:AbstractViewModel, IRailSelectionViewModel, ISelectionProvider, IWeakEventListener
  {
    private static readonly PropertyChangedEventArgs m_viewArgs = new PropertyChangedEventArgs(nameof(View));
    private static readonly PropertyChangedEventArgs m_itemsArgs = new PropertyChangedEventArgs(nameof(Items));
    private static readonly PropertyChangedEventArgs m_selectedItemArgs = new PropertyChangedEventArgs(nameof(SelectedItem));
    private static readonly PropertyChangedEventArgs m_headerArgs = new PropertyChangedEventArgs(nameof(Header));

    private readonly IApplicationService m_serviceContainer;

    private ICollectionView m_view;
    private IEnumerable<IRail> m_items;
    private IRail m_selectedItem;
    private string m_header = string.Empty;

    public AbstractRailSelectionViewModel(IApplicationService serviceContainer)
    {
      m_serviceContainer = serviceContainer.ThrowIfNull(nameof(serviceContainer));

      Header = Properties.Resources.AvailableAtSelectedAnchorChannelLength;
      // The culture listener is attached only if the command is a NotifyPropertyChanged. Otherwise
      // the header keeps the text loaded at construction.
      if (CommandProvider.cmdCultureChange is NotifyPropertyChanged cultureNotifier)
      {
        PropertyChangedEventManager.AddListener(cultureNotifier, this, "CurrentUICulture");
      }
    }

    public string Header
    {
      get => m_header;
      protected set
      {
        if (!ReferenceEquals(m_header, value))
        {
          m_header = value;
          firePropertyChangedEvent(m_headerArgs);
        }
      }
    }

    public ICollectionView View
    {
      get => m_view;
      set
      {
        if (!ReferenceEquals(m_view, value))
        {
          if (!(m_view is null))
          {
            CurrentChangedEventManager.RemoveListener(m_view, this);
          }

          m_view = value;

          if (!(m_view is null))
          {
            CurrentChangedEventManager.AddListener(m_view, this);
            // Syncing straight away makes SelectedItem follow the new view's current item, which
            // may differ from the old selection.
            OnViewCurrentChanged(m_view, System.EventArgs.Empty);
          }

          firePropertyChangedEvent(m_viewArgs);
        }
      }
    }

    public IEnumerable<IRail> Items
    {
      get => m_items;
      set
      {
        if (!ReferenceEquals(m_items, value))
        {
          // Only INotifyCollectionChanged collections are watched. Plain enumerables rebuild the
          // view only when Items is replaced.
          if (!(m_items is null) && typeof(INotifyCollectionChanged).IsAssignableFrom(m_items.GetType()))
          {
            CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged)m_items, this);
          }

          m_items = value;

          if (!(m_items is null) && typeof(INotifyCollectionChanged).IsAssignableFrom(m_items.GetType()))
          {
            CollectionChangedEventManager.AddListener((INotifyCollectionChanged)m_items, this);
          }

          createView();

          firePropertyChangedEvent(m_itemsArgs);
        }
      }
    }

    public IRail SelectedItem
    {
      get => m_selectedItem;
      set
      {
        // Equality here is by reference, unlike the object.Equals matching used for entries.
        // OnSelectedItemChanged moves the view onto the matching entry and raises the change.
        if (!ReferenceEquals(m_selectedItem, value))
        {
          m_selectedItem = value;
          OnSelectedItemChanged();
        }
      }
    }

    bool IWeakEventListener.ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs args)
    {
      if (typeof(System.ComponentModel.CurrentChangedEventManager).IsAssignableFrom(managerType))
      {
        OnViewCurrentChanged(sender, args);
        return true;
      }

      if (typeof(System.Collections.Specialized.CollectionChangedEventManager).IsAssignableFrom(managerType))
      {
        OnItemsChanged(sender as IEnumerable<IRail>, args as NotifyCollectionChangedEventArgs);
        return true;
      }

      if (typeof(System.ComponentModel.PropertyChangedEventManager).IsAssignableFrom(managerType))
      {
        // The culture listener is the only PropertyChanged subscription here. This branch reloads
        // the localized header and reruns each entry's tooltip validation so that messages follow
        // the new culture.
        Header = Properties.Resources.AvailableAtSelectedAnchorChannelLength;
        View?.SourceCollection.OfType<EntryController>().ToList().ForEach(entry => entry.ToolTip.ValidationContext?.Validate());
        return true;
      }

      return false;
    }

    protected virtual void OnViewCurrentChanged(object sender, System.EventArgs args)
    {
      var item = View.CurrentItem as EntryController;
      SelectedItem = item is null ? null : item.Content;
    }

    protected virtual void OnItemsChanged(IEnumerable<IRail> sender, NotifyCollectionChangedEventArgs args)
    {
      createView();
    }

    protected void createView()
    {
      // m_items must not be null here, because OrderBy throws on a null source. Example: rails of
      // types B, A, B become entries A, B, B, and the two B rails keep their original order
      // because OrderBy is stable.
      var source = m_items.OrderBy(r => r.RailType).ToList().ConvertAll(createComboBoxItem);
      // Passing SelectedItem lets the new view start on the same rail, for example after a
      // collection change rebuilds the entries.
      View = CreateNewView(source, SelectedItem);
    }

    protected virtual ICollectionView CreateNewView(IEnumerable<EntryController> items, IRail current)
    {
      ICollectionView view = CollectionViewSource.GetDefaultView(items);
      var result = items.Where((item) => object.Equals(item.Content, current));
      // If no entry matches, the view keeps its own initial current item, and the View setter then
      // copies that item into SelectedItem.
      if (result.Count() > 0)
      {
        view.MoveCurrentTo(result.First());
      }
      return view;
    }

    protected virtual void OnSelectedItemChanged()
    {
      if (!(View is null))
      {
        // Entries are matched by object.Equals on Content. If the rail is not in the view, the
        // current item stays put, but the change is still raised.
        var entries = View.OfType<EntryController>().Where(item => object.Equals(item.Content, SelectedItem));
        if (entries.Count() > 0)
        {
          View.MoveCurrentTo(entries.First());
        }
      }

      firePropertyChangedEvent(m_selectedItemArgs);
    }

    protected virtual EntryController createComboBoxItem(IRail content)
    {
      return new EntryController(m_serviceContainer)
      {
        Content = content,
      };
    }
  }
}
