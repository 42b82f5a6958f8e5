/*
 * Mirrors the calculation service's SelectedBolt as an ISelectionProvider. It subscribes weakly to
 * that property and copies the value into SelectedItem on each notification. SelectedItem is
 * raised only when the value changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Bolt.Selection
{
    internal class CalculationSelectionProvider : AbstractViewModel, ISelectionProvider, IWeakEventListener
    {
        private static readonly PropertyChangedEventArgs m_selectedItemArgs =
            new PropertyChangedEventArgs("SelectedItem");
        private readonly WeakReference m_calculationService;
        private IBolt m_selectedItem;

        public CalculationSelectionProvider(ICalculationService calculationService)
        {
            // Weak reference, so this provider does not keep the calculation service alive.
            m_calculationService = new WeakReference(calculationService.ThrowIfNull(nameof(calculationService)));
            PropertyChangedEventManager.AddListener(calculationService, this, "SelectedBolt");
        }

        public IBolt SelectedItem
        {
            // Starts as null: the service's current SelectedBolt is not read at construction, only
            // after its first notification.
            get => m_selectedItem;
            private set
            {
                if (!Equals(m_selectedItem, value))
                {
                    m_selectedItem = value;
                    firePropertyChangedEvent(m_selectedItemArgs);
                }
            }
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {

                switch (((PropertyChangedEventArgs)e).PropertyName)
                {
                    case "":
                    case "SelectedBolt":
                        // Reads the service through the weak reference instead of using the event
                        // sender.
                        SelectedItem = ((ICalculationService)m_calculationService.Target).SelectedBolt;
                        return true;
                }
            }

            return false;
        }
    }
}
