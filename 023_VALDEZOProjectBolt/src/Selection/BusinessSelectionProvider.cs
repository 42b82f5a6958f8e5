/*
 * Combines two bolt selections into one, and the calculation service's choice wins over the
 * user-facing choice. The constructor builds a SelectionProviderModel, driven by a diameter
 * controller, and a CalculationSelectionProvider, then listens weakly to SelectedItem on both. Any
 * change in either one recomputes SelectedItem, which raises its own change only when the result
 * differs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Bolt.Selection
{
    internal class BusinessSelectionProvider : AbstractViewModel, IWeakEventListener, ISelectionProvider
    {
        private static readonly PropertyChangedEventArgs m_selectedItemArgs =
            new PropertyChangedEventArgs("SelectedItem");

        private readonly ISelectionProvider m_customSelection;
        private readonly ISelectionProvider m_calculationSelection;
        /// <summary>
        /// Kept for the lifetime of this provider; it writes its chosen bolt into the model that
        /// m_customSelection refers to.
        /// </summary>
        private readonly PositionDiameterSelektionController m_customSelectionController;
        private IBolt m_selectedItem;

        public BusinessSelectionProvider(IApplicationService serviceContainer)
        {
            serviceContainer.ThrowIfNull(nameof(serviceContainer));

            SelectionProviderModel model = new SelectionProviderModel();
            m_customSelectionController = new PositionDiameterSelektionController(model,
                serviceContainer.GetService<IRailSelection>(), serviceContainer.GetService<IViewController>());
            m_customSelection = model;
            m_calculationSelection = new CalculationSelectionProvider(serviceContainer.GetService<ICalculationService>());

            PropertyChangedEventManager.AddListener(m_customSelection, this, "SelectedItem");
            PropertyChangedEventManager.AddListener(m_calculationSelection, this, "SelectedItem");
        }

        public IBolt SelectedItem
        {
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

        /// <summary>
        /// Exposes only the diameter-driven selection, not the combined result.
        /// </summary>
        public ISelectionProvider UiSelection => m_customSelection;

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                // Both sources lead to the same recomputation, which reads both current selections
                // instead of the event data.
                if (sender == m_customSelection)
                {
                    OnSelectionChanged();
                    return true;
                }
                else if (sender == m_calculationSelection)
                {
                    OnSelectionChanged();
                    return true;
                }
            }

            return false;
        }

        private void OnSelectionChanged()
        {
            // Example: the calculation selects bolt A while the custom model holds bolt B, so
            // SelectedItem is A; once the calculation clears to null, SelectedItem falls back to
            // B.
            if (m_calculationSelection.SelectedItem == null)
            {
                SelectedItem = m_customSelection.SelectedItem;
            }
            else
            {
                SelectedItem = m_calculationSelection.SelectedItem;
            }
        }
    }
}
