/*
 * Merges two rail selection sources into one SelectedItem. One source is a list view model the
 * user picks from, and the other mirrors the calculation service's selected rail. Both are watched
 * through weak PropertyChanged listeners, and any change recomputes the merged value, preferring
 * the calculation's rail. A source controller created here fills the list with rails from the rail
 * provider.
 */
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using VALDEZO.Project.Rail.Selection.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;

namespace VALDEZO.Project.Rail.Selection
{
  internal class BusinessSelectionProvider : AbstractViewModel, IWeakEventListener, ISelectionProvider
  {
    private static readonly PropertyChangedEventArgs m_selectedItemArgs = new PropertyChangedEventArgs(nameof(SelectedItem));

    /// <summary>
    /// This field exists so the controller stays alive, because weak event managers do not keep
    /// their listeners referenced.
    /// </summary>
    private readonly RailSelectionSourceController m_selectionSourceController;
    private readonly ISelectionProvider m_uiSelection;
    private readonly ISelectionProvider m_calculationSelection;

    private IRail m_selectedItem;

    public BusinessSelectionProvider(IApplicationService serviceContainer)
    {
      GuardExtensions.ThrowIfNull(serviceContainer, nameof(serviceContainer));

      var uiSelection = new ListBoxViewModel(serviceContainer);

      m_selectionSourceController = new RailSelectionSourceController(serviceContainer.GetService<IRailProvider>(),
        uiSelection);
      m_uiSelection = uiSelection;
      m_calculationSelection = new CalculationSelectionProvider(serviceContainer.GetService<ICalculationService>());

      PropertyChangedEventManager.AddListener(m_uiSelection, this, nameof(ISelectionProvider.SelectedItem));
      PropertyChangedEventManager.AddListener(m_calculationSelection, this, nameof(ISelectionProvider.SelectedItem));
    }

    public IRail SelectedItem
    {
      get => m_selectedItem;
      private set
      {
        // Equal rails raise no event, so switching between sources that hold the same rail leaves
        // subscribers undisturbed.
        if (!object.Equals(m_selectedItem, value))
        {
          m_selectedItem = value;
          firePropertyChangedEvent(m_selectedItemArgs);
        }
      }
    }

    public ISelectionProvider UiSelection => m_uiSelection;

    bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      if (typeof(System.ComponentModel.PropertyChangedEventManager).IsAssignableFrom(managerType))
      {
        if (ReferenceEquals(sender, m_uiSelection))
        {
          OnSelectionChanged();
          return true;
        }

        if (ReferenceEquals(sender, m_calculationSelection))
        {
          OnSelectionChanged();
          return true;
        }
      }
      return false;
    }

    private void OnSelectionChanged()
    {
      // The calculation wins: while it has a rail, the user's list choice is ignored. Once it
      // returns null, the list's current choice takes over again.
      if (m_calculationSelection.SelectedItem is null)
      {
        SelectedItem = m_uiSelection.SelectedItem;
      }
      else
      {
        SelectedItem = m_calculationSelection.SelectedItem;
      }
    }
  }
}
