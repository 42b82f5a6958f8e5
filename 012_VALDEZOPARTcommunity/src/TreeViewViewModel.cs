/*
 * Builds the wizard's position tree from the application's structure data and acts as its
 * check-state manager. A single root node holds components and positions in their data order.
 * Positions start checked when the caller passed no list, or when they appear in it. Check changes
 * spread down to every descendant and up through the ancestors, where a parent becomes checked,
 * unchecked or mixed to match its children.
 */
using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace VALDEZO.PARTcommunity
{
  internal class TreeViewViewModel : IItemStateManager
  {
    #region Constructor

    public TreeViewViewModel(object parameter)
    {
      IDataElementService dataService = ApplicationServices.getService<IDataElementService>();
      if (dataService != null)
      {
        data = dataService.Root;
      }

      // A parameter that is not a list of data elements leaves this null, which checks every
      // position.
      this.checkedElements = parameter as List<DataElement>;
      CreateNewCollection();
    }

    #endregion //Constructor

    #region Public Properties

    public ObservableCollection<TreeViewItemViewModel> Items
    {
      get
      {
        return items;
      }
    }

    private void CreateNewCollection()
    {
      ObservableCollection<TreeViewItemViewModel> _items = this.items;
      this.items = null;

      // Need to clear all the items first
      _items.Clear();

      if (this.data != null)
      {
        // The root has no data element, so checking it only cascades and never adds a position
        // itself.
        posNode = new TreeViewItemViewModel(this, null, null, Resources.SummaryResource.Positions, 0, 0, true);
        _items.Add(posNode);

        foreach (StructureElement element in this.data.RootComponent.List)
          AddDataTreeNode(posNode, element);
      }

      this.items = _items;
    }
    #endregion //Public Properties

    #region Commands

    public string SelectAll_Description
    {
      get
      {
        return VALDEZO.PARTcommunity.Resources.WizardResource.SelectAll;
      }
    }
    public string SelectNone_Description
    {
      get
      {
        return VALDEZO.PARTcommunity.Resources.WizardResource.SelectNone;
      }
    }

    #endregion //Commands

    #region Private Methods

    private TreeViewItemViewModel AddDataTreeNode(TreeViewItemViewModel parentNode, StructureElement newElement)
    {
      TreeViewItemViewModel treeViewItemViewModel = null;

      if (newElement is StructureComponent)
      {
        treeViewItemViewModel = new TreeViewItemViewModel(this, parentNode, newElement, newElement.Text, 1, 2, true);
        parentNode.Items.Add(treeViewItemViewModel);
        // Marks the node selected when it wraps the element currently selected in the data, which
        // also switches its icon.
        treeViewItemViewModel.IsSelected = this.data.SelectedElement != null && newElement == this.data.SelectedElement ? true : false;

        foreach (StructureElement element in ((StructureComponent)newElement).List)
          AddDataTreeNode(treeViewItemViewModel, element);

      }
      else
        if (newElement is StructurePosition)
      {
        int imageIndex = 3;
        int selectedImageIndex = 4;
        // Example: with a caller list holding only position A, A starts checked and its sibling B
        // starts unchecked.
        bool isChecked = (checkedElements == null || checkedElements.Count == 0 || checkedElements.Contains(newElement)) ? true : false;
        treeViewItemViewModel = new TreeViewItemViewModel(this, parentNode, newElement, newElement.Text, imageIndex, selectedImageIndex, isChecked);
        parentNode.Items.Add(treeViewItemViewModel);
        treeViewItemViewModel.IsSelected = this.data.SelectedElement != null && newElement == this.data.SelectedElement ? true : false;
      }

      // Null for element types that are neither components nor positions; such elements get no
      // node.
      return treeViewItemViewModel;
    }
    #endregion //Private Methods

    #region IItemStateManager Members

    public void RefreshItemStates(TreeViewItemViewModel item)
    {
      // Setting IsChecked on children and parents calls back into this method. The flag turns
      // those nested calls into no-ops, so only the node the user changed drives the cascade.
      if (isUnLock)
      {
        isUnLock = false;

        SetChildItemsStates(item);
        SetParentItemsStates(item);

        isUnLock = true;
      }
    }

    private void SetParentItemsStates(TreeViewItemViewModel item)
    {
      if (item.Parent != null)
      {
        bool siblingDiffers = false;
        for (int i = 0; i < item.Parent.Items.Count; i++)
        {
          // The loop includes the item itself, which always matches; any mismatch among siblings
          // makes the parent mixed. Unchecking one of three checked positions sets their parent to
          // null, and the same test repeats at each ancestor.
          if (item.Parent.Items[i].IsChecked != item.IsChecked)
          {
            siblingDiffers = true;
            break;
          }
        }

        if (siblingDiffers)
        {
          item.Parent.IsChecked = null;
        }
        else
        {
          item.Parent.IsChecked = item.IsChecked;
        }

        SetParentItemsStates(item.Parent);
      }
    }

    private void SetChildItemsStates(TreeViewItemViewModel item)
    {
      foreach (TreeViewItemViewModel child in item.Items)
      {
        child.IsChecked = item.IsChecked;
        SetChildItemsStates(child);
      }
    }

    #endregion //IItemStateManager Members

    #region Selection

    public void SelectAll()
    {
      // posNode exists only when the data service supplied a root. Checking it cascades to every
      // node and so fills the position list.
      this.posNode.IsChecked = true;
    }

    public void SelectNone()
    {
      this.posNode.IsChecked = false;
    }

    #endregion

    #region Private Fields

    private TreeViewItemViewModel posNode;
    private ObservableCollection<TreeViewItemViewModel> items = new ObservableCollection<TreeViewItemViewModel>();
    private bool isUnLock = true;
    private StructureData data;
    private List<DataElement> checkedElements;

    #endregion //Private Fields

  }
}
