/*
 * Relays rail selections to registered callbacks. Once loading finishes, it attaches a
 * BusinessSelectionProvider and listens weakly to that provider's SelectedItem. Each new selection
 * is passed to SelectRail, which can also be called directly.
 */
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Project.Rail.Selection;
using VALDEZO.Project.Rail.Selection.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace VALDEZO.Project.Rail
{
  // Collects rail information from collections (calculations, sections, history's ...) and hold them for the user selection.
  internal sealed class RailSelection : AbstractViewModel, IRailSelection, IWeakEventListener
  {
    private static readonly PropertyChangedEventArgs m_selectionProviderArgs = new PropertyChangedEventArgs(nameof(SelectionProvider));

    /// <summary>
    /// SelectRail invokes these in registration order. A callback added twice runs twice, and
    /// removal drops only the first matching entry.
    /// </summary>
    private readonly List<Action<IRail>> m_callbacks ;

    private ISelectionProvider m_selectionProvider;

    public string Name => GetType().FullName;

    public RailSelection()
    {
      m_callbacks = new List<Action<IRail>>();
    }

    public ISelectionProvider SelectionProvider
    {
      get => m_selectionProvider;
      set
      {
        // The old provider is unsubscribed before the new one is stored, so a replaced provider
        // cannot keep driving callbacks.
        if (!ReferenceEquals(m_selectionProvider, value))
        {
          if (!(m_selectionProvider is null))
          {
            PropertyChangedEventManager.RemoveListener(m_selectionProvider, this, nameof(ISelectionProvider.SelectedItem));
          }

          m_selectionProvider = value;

          if (!(m_selectionProvider is null))
          {
            PropertyChangedEventManager.AddListener(m_selectionProvider, this, nameof(ISelectionProvider.SelectedItem));
          }

          firePropertyChangedEvent(m_selectionProviderArgs);
        }
      }
    }

    public void Dispose() { }

    bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      if (typeof(System.ComponentModel.PropertyChangedEventManager).IsAssignableFrom(managerType))
      {
        switch ((e as System.ComponentModel.PropertyChangedEventArgs).PropertyName)
        {
          // An empty property name means that all properties changed, so it is handled like a
          // SelectedItem change.
          case "":
          case nameof(ISelectionProvider.SelectedItem):
            SelectRail(m_selectionProvider.SelectedItem);
            return true;
        }
      }
      return false;
    }

    public void OnApplicationServiceLoadFinished(IApplicationService sender)
    {
      SelectionProvider = new BusinessSelectionProvider(sender);
    }

    public void RegisterSelectionCallback(Action<IRail> callback)
    {
      m_callbacks.Add(callback);
    }

    public void UnRegisterSelectionCallback(Action<IRail> callback)
    {
      m_callbacks.Remove(callback);
    }

    public void SelectRail(IRail rail)
    {
      // Callbacks run synchronously inside this call, and they receive null when the provider's
      // selection is cleared.
      foreach (var i in m_callbacks)
      {
        i(rail);
      }
    }
  }
}
