/*
 * Broadcasts the currently selected bolt to registered callbacks. After load, a
 * BusinessSelectionProvider becomes the selection source. Each change of its SelectedItem, and
 * each notification with an empty property name, goes through SelectBolt to every callback in
 * registration order. Callers can also push a bolt directly with SelectBolt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using FentaVan.WPF.Controls;
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Project.Bolt.Selection;

namespace VALDEZO.Project.Bolt
{
    internal sealed class BoltSelection : AbstractViewModel, IBoltSelection, IWeakEventListener
    {
        private static readonly PropertyChangedEventArgs m_selectionProviderArgs =
            new PropertyChangedEventArgs("SelectionProvider");

        /// <summary>
        /// Duplicates are allowed: a callback registered twice is invoked twice, and each Remove
        /// drops only its first occurrence.
        /// </summary>
        private readonly List<Action<IBolt>> m_callbacks;
        private ISelectionProvider m_selectionProvider;

        public BoltSelection()
        {
            m_callbacks = new List<Action<IBolt>>();
        }

        public string Name => GetType().FullName;

        public ISelectionProvider SelectionProvider
        {
            get => m_selectionProvider;
            set
            {
                // Moves the weak listener from the old provider to the new one, so only the
                // current provider's selection is forwarded.
                if (m_selectionProvider != value)
                {
                    if (m_selectionProvider != null)
                    {
                        PropertyChangedEventManager.RemoveListener(m_selectionProvider, this, "SelectedItem");
                    }

                    m_selectionProvider = value;

                    if (m_selectionProvider != null)
                    {
                        PropertyChangedEventManager.AddListener(m_selectionProvider, this, "SelectedItem");
                    }

                    // Setting the provider does not invoke the callbacks itself; they run only on
                    // the provider's next SelectedItem notification.
                    firePropertyChangedEvent(m_selectionProviderArgs);
                }
            }
        }

        public void Dispose()
        {
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                switch (((PropertyChangedEventArgs) e).PropertyName)
                {
                    // An empty property name means all properties changed, so it is handled like a
                    // SelectedItem change.
                    case "":
                    case "SelectedItem":
                        SelectBolt(m_selectionProvider.SelectedItem);
                        return true;
                }
            }

            return false;
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            SelectionProvider = new BusinessSelectionProvider(sender);

        }

        public void RegisterSelectionCallback(Action<IBolt> callback)
        {
            m_callbacks.Add(callback);
        }

        public void UnRegisterSelectionCallback(Action<IBolt> callback)
        {
            m_callbacks.Remove(callback);
        }

        /// <summary>
        /// Null is passed through unchanged, so callbacks also receive a cleared selection.
        /// </summary>
        public void SelectBolt(IBolt Bolt)
        {
            foreach (var cb in m_callbacks)
            {
                cb.Invoke(Bolt);
            }
        }

    }
}
