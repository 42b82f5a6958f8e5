/*
 * Keeps a selection view model's Items equal to the rail provider's Rails. Items is copied once at
 * construction and again on every Rails change that a weak listener reports.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using VALDEZO.Project.Rail.Selection.ViewModel;

namespace VALDEZO.Project.Rail.Selection
{
  internal class RailSelectionSourceController : IWeakEventListener
  {
    private readonly IRailProvider m_railProvider;
    private readonly IRailSelectionViewModel m_selectionViewModel;

    public RailSelectionSourceController(IRailProvider railProvider, IRailSelectionViewModel selectionViewModel)
    {
      m_railProvider = railProvider.ThrowIfNull(nameof(railProvider));
      m_selectionViewModel = selectionViewModel.ThrowIfNull(nameof(selectionViewModel));

      PropertyChangedEventManager.AddListener(m_railProvider, this, nameof(IRailProvider.Rails));

      // Before the provider has loaded, Rails is null and so is the fresh view model's Items. The
      // ReferenceEquals check in the Items setter then turns this call into a no-op.
      UpdateSource();
    }

    bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      if (typeof(System.ComponentModel.PropertyChangedEventManager).IsAssignableFrom(managerType))
      {
        switch ((e as System.ComponentModel.PropertyChangedEventArgs).PropertyName)
        {
          case "":
          case nameof(IRailProvider.Rails):
            {
              UpdateSource();
              return true;
            }
        }
      }
      return false;
    }

    protected void UpdateSource()
    {
      // Only a new collection instance rebuilds the view from here. Changes inside the same
      // collection reach the view model through its own CollectionChanged listener.
      m_selectionViewModel.Items = m_railProvider.Rails;
    }
  }
}
