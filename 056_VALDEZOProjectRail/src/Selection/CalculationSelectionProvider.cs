/*
 * Mirrors the calculation service's SelectedRail as a selection provider. It holds the service
 * only through a weak reference and a weak listener. It copies the rail into SelectedItem whenever
 * the service reports a change, and until then SelectedItem is null.
 */
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Windows;

namespace VALDEZO.Project.Rail.Selection
{
  internal sealed class CalculationSelectionProvider : AbstractViewModel, ISelectionProvider, IWeakEventListener
  {
    private static readonly PropertyChangedEventArgs m_selectedItemArgs = new PropertyChangedEventArgs(nameof(SelectedItem));

    private readonly WeakReference m_calculationService;

    private IRail m_selectedItem;

    public CalculationSelectionProvider(ICalculationService calculationService)
    {
      // ThrowIfNull passes its argument through, so a null service fails here before any listener
      // is added.
      m_calculationService = new WeakReference(calculationService.ThrowIfNull(nameof(calculationService)));
      PropertyChangedEventManager.AddListener(calculationService, this, nameof(ICalculationService.SelectedRail));
    }

    public IRail SelectedItem
    {
      get => m_selectedItem;
      private set
      {
        if (!object.Equals(m_selectedItem, value))
        {
          m_selectedItem = value;
          firePropertyChangedEvent(m_selectedItemArgs);
        }
      }
    }

    bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      if (typeof(System.ComponentModel.PropertyChangedEventManager).IsAssignableFrom(managerType))
      {
        switch ((e as System.ComponentModel.PropertyChangedEventArgs).PropertyName)
        {
          case "":
          case nameof(ICalculationService.SelectedRail):
            // The rail is read back from the service, because the event arguments carry only the
            // property name.
            SelectedItem = (m_calculationService.Target as ICalculationService).SelectedRail;
            return true;
        }
      }
      return false;
    }
  }
}
