/*
 * Models one node of the position tree shown in the wizard. Each node wraps a data element, tracks
 * expanded, selected, enabled and tri-state checked flags, and raises change notices for bindings.
 * Changing the check state hands control to the state manager, which cascades the change through
 * children and parents. It also keeps the export service's position list in step with the checked
 * position nodes.
 */
using SellaVia.Data;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace VALDEZO.PARTcommunity
{
  internal class TreeViewItemViewModel : System.ComponentModel.INotifyPropertyChanged
  {
    #region Constructor

    public TreeViewItemViewModel(IItemStateManager itemStateManager, TreeViewItemViewModel parent, DataElement element, string text, int imageIndex, int selectedImageIndex, bool isChecked = true)
    {
      // Assigned before IsChecked below, as are the state manager and parent, because that setter
      // immediately refreshes related nodes and edits the service's position list.
      m_listService = VALDEZO.Services.ApplicationServices.getService<PARTcommunityExportService>();
      this.itemStateManager = itemStateManager;
      this.parent = parent;
      this.element = element;
      this.IsChecked = isChecked;
      this.text = text;
      this.imageIndex = imageIndex;
      this.selectedImageIndex = selectedImageIndex;
      // Image indexes select entries from the provider's image list; the tree uses 0 for the root,
      // 1 and 2 for components, and 3 and 4 for positions.
      this.imageSource = new ImageSourceProvider().TreeViewImageSources[imageIndex];

      // Links a component's data element back to the component that holds it in the tree.
      if (parent != null && parent.element is StructureElement && element is StructureComponent)
        ((StructureElement)element).Parent = (StructureComponent)parent.element;
    }

    #endregion //Constructor

    #region Public Properties

    public DataElement Element { get { return element; } internal set { element = value; } }

    public string ImageSource
    {
      get
      {
        return imageSource;
      }

      set
      {
        if (imageSource != value)
        {
          imageSource = value;
          firePropertyChangedEvent(@"ImageSource");
        }
      }
    }

    /// <summary>
    /// Tri-state: null marks a parent whose children are mixed.
    /// </summary>
    public bool? IsChecked
    {
      get
      {
        return isChecked;
      }

      set
      {
        if (isChecked != value)
        {
          isChecked = value;
          firePropertyChangedEvent(@"IsChecked");
          // The manager may set this flag on children and parents, re-entering their setters.
          // Their own position bookkeeping below still runs for each of them.
          itemStateManager.RefreshItemStates(this);

          // Do the Positions
          if (this.IsChecked == true)
          {
            // The Contains check keeps a position from being listed twice when it is checked
            // again.
            if (element is IPosition && !m_listService.Positions.Contains((IPosition)element))
              m_listService.Positions.Add((IPosition)element);
          }
          else
          {
            // Both false and null remove the element from the position list.
            if (element is IPosition)
              m_listService.Positions.Remove((IPosition)element);
          }
        }
      }
    }

    public string Text
    {
      get
      {
        return text;
      }

      set
      {
        if (text != value)
        {
          text = value;
          // Renaming a node also renames the data element it wraps; the root node has no element.
          if (element != null)
            element.Text = text;

          firePropertyChangedEvent(@"Text");
        }
      }
    }

    public ObservableCollection<TreeViewItemViewModel> Items
    {
      get
      {
        return items;
      }
    }

    public bool IsEnabled
    {
      get
      {
        return isEnabled;
      }

      set
      {
        if (isEnabled != value)
        {
          isEnabled = value;
          firePropertyChangedEvent(@"IsEnabled");
        }
      }
    }

    public TreeViewItemViewModel Parent
    {
      get
      {
        return parent;
      }

      set
      {
        if (parent != value)
        {
          parent = value;
          firePropertyChangedEvent(@"Parent");
        }
      }
    }

    public bool IsExpanded
    {
      get
      {
        return isExpanded;
      }

      set
      {
        if (isExpanded != value)
        {
          isExpanded = value;
          firePropertyChangedEvent(@"IsExpanded");
        }
      }
    }

    public bool IsSelected
    {
      get
      {
        return isSelected;
      }

      set
      {
        if (isSelected != value)
        {
          isSelected = value;
          firePropertyChangedEvent(@"IsSelected");

          if (isSelected)
          {
            // Selection swaps the icon between the node's selected and normal images.
            this.ImageSource = new ImageSourceProvider().TreeViewImageSources[selectedImageIndex];
          }
          else
          {
            this.ImageSource = new ImageSourceProvider().TreeViewImageSources[imageIndex];
          }
        }
      }
    }

    #endregion //Public Properties

    #region Private Fields

    private TreeViewItemViewModel parent;
    /// <summary>
    /// Child nodes; the state manager walks this collection to push check states down and to
    /// compare siblings.
    /// </summary>
    private ObservableCollection<TreeViewItemViewModel> items = new ObservableCollection<TreeViewItemViewModel>();
    private bool isExpanded = true;
    private bool isSelected;
    private bool isEnabled = true;
    private string imageSource;
    private string text = string.Empty;
    private DataElement element;
    private int imageIndex;
    private int selectedImageIndex;
    private bool? isChecked;
    private IItemStateManager itemStateManager;
    private PARTcommunityExportService m_listService;
    #endregion //Private Fields

    #region INotifyPropertyChanged Members

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected void firePropertyChangedEvent(string propertyName)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion //INotifyPropertyChanged Members
  }
}
