/*
 * Keeps the combo box's SelectedItem and the current position's Loads.AdditionalLoadProof in step
 * in both directions. The constructor resolves the PositionProvider and the
 * AdditionalLoadProofViewModel, builds listeners for both and attaches to the position that is
 * already loaded. Start and Stop register or remove the model-side and the view-side callbacks
 * together. When the position switches, the model-side callback moves to the new position and,
 * while running, the combo box is refreshed from it. Selections made in the combo box are written
 * to the position held in m_position.
 */
using System;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel.Loads {
    public sealed class AdditionalLoadProofSelectionSynchronisationContoller : IBackgroundController {

        private const string m_positionChangedTrigger = nameof(PositionProvider.Model);
        private const string m_additionalLoadProofChangedTrigger = nameof(IPosition.Loads) + "." + nameof(ILoads.AdditionalLoadProof);
        private const string m_selectedItemChangedTrigger = nameof(AdditionalLoadProofViewModel.SelectedItem);

        private readonly PropertyChangedListener<PositionProvider> m_positionProviderListener;
        private PropertyChangedListener<IPosition> m_positionListener;
        /// <summary>
        /// This is held apart from the listener so that OnSelectedItemChanged can write to the
        /// current position. It is null while no position is loaded.
        /// </summary>
        private IPosition m_position;

        private readonly AdditionalLoadProofViewModel m_viewModel;
        private readonly PropertyChangedListener<AdditionalLoadProofViewModel> m_viewModelListener;
        private bool m_isRunning;

        /// <summary>
        /// Both services are required, and either one missing raises ArgumentException. The
        /// view-model listener is created here but gets no callback until Start.
        /// </summary>
        public AdditionalLoadProofSelectionSynchronisationContoller(IServiceProvider provider) {
            var positionProvider = provider.ThrowIfNull(nameof(provider)).GetService<PositionProvider>();
            if(positionProvider == null) {
                throw new ArgumentException();                
            }
            m_viewModel = provider.GetService<AdditionalLoadProofViewModel>();
            if (m_viewModel == null) {
                throw new ArgumentException();
            }

            m_viewModelListener = new PropertyChangedListener<AdditionalLoadProofViewModel>(m_viewModel, true);            
            m_positionProviderListener = new PropertyChangedListener<PositionProvider>(positionProvider, true);
            m_positionProviderListener.RegisterCallback(m_positionChangedTrigger, OnPositionChanged);
            OnPositionChanged(positionProvider, new PropertyChangedEventArgs(m_positionChangedTrigger));
        }

        public void Start() {
            if (!m_isRunning) {
                if (m_positionListener != null) {
                    m_positionListener.RegisterCallback(m_additionalLoadProofChangedTrigger, OnAdditionalLoadProofChanged);
                }
                // m_viewModelListener is readonly and assigned in the constructor, so this check
                // always passes.
                if(m_viewModelListener != null) {
                    m_viewModelListener.RegisterCallback(m_selectedItemChangedTrigger, OnSelectedItemChanged);
                }
                m_isRunning = true;
            }
        }

        public void Stop() {
            if (m_isRunning) {
                if (m_positionListener != null) {
                    m_positionListener.DeregisterCallback(m_additionalLoadProofChangedTrigger);
                }
                if(m_viewModelListener != null) {
                    m_viewModelListener.DeregisterCallback(m_selectedItemChangedTrigger);
                }
                m_isRunning = false;
            }
        }

        private void OnPositionChanged(AbstractModelProvider<IPosition> sender, PropertyChangedEventArgs args) {
            // The old position's callback is removed before the listener is replaced, so only the
            // new position feeds the combo box.
            if (m_isRunning && m_positionListener != null) {
                m_positionListener.DeregisterCallback(m_additionalLoadProofChangedTrigger);
            }
            if (sender.Model == null) {
                m_positionListener = null;
                m_position = null;
                return;
            }
            m_position = sender.Model;
            m_positionListener = new PropertyChangedListener<IPosition>(m_position, true);
            if (m_isRunning) {
                m_positionListener.RegisterCallback(m_additionalLoadProofChangedTrigger, OnAdditionalLoadProofChanged);
                // The new position's value is pushed into the combo box at once, so it stops
                // showing the previous position's choice.
                OnAdditionalLoadProofChanged(sender.Model, new PropertyChangedEventArgs(m_additionalLoadProofChangedTrigger));
             } 
        }

        private void OnAdditionalLoadProofChanged(IPosition sender, PropertyChangedEventArgs args) {
            // While running, if this assignment raises SelectedItem's change event,
            // OnSelectedItemChanged writes the same value back to the position.
            m_viewModel.SelectedItem = sender.Loads.AdditionalLoadProof;            
        }

        private void OnSelectedItemChanged(AdditionalLoadProofViewModel sender, PropertyChangedEventArgs args) {
            // Nothing is written while no position is loaded, because m_position is
            // null then.
            if (m_position == null) {
                return;
            }
            // Any selection is copied as is, None included.
            m_position.Loads.AdditionalLoadProof = sender.SelectedItem;            
        }

    }
}
