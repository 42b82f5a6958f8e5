/*
 * When the current position's Common.DesignCode changes, hides the DescribableContentViewModel and
 * resets the additional load proof selection to None. The constructor resolves three services and
 * attaches to the position that is already loaded. Start registers the design-code callback and
 * then re-runs OnPositionChanged, so the handler fires once for the loaded position. Stop removes
 * the callback. When the position switches, the callback moves to the new position and, while
 * running, the handler runs at once for it.
 */
using System;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using FentaVan.Bindings;

namespace VALDEZO.ViewModel.Loads {
    public sealed class AdditionalLoadProofVisibilityController : IBackgroundController {

        private const string m_positionChangedTrigger = nameof(PositionProvider.Model);
        private const string m_designCodeChangedTrigger = nameof(IPosition.Common) + "." + nameof(ICommon.DesignCode);       
        /// <summary>
        /// This is kept as a field so that Start can re-run OnPositionChanged for the current
        /// position.
        /// </summary>
        private readonly PositionProvider m_positionProvider;
        private readonly PropertyChangedListener<PositionProvider> m_positionProviderListener;
        private PropertyChangedListener<IPosition> m_positionListener;

        private readonly DescribableContentViewModel m_descriptionModel;
        private readonly AdditionalLoadProofViewModel m_viewModel;
        private bool m_isRunning;

        /// <summary>
        /// All three services are required, and any one missing raises ArgumentException.
        /// </summary>
        public AdditionalLoadProofVisibilityController(IServiceProvider provider) {
            m_positionProvider = provider.ThrowIfNull(nameof(provider)).GetService<PositionProvider>();
            if(m_positionProvider == null) {
                throw new ArgumentException();                
            }
            m_descriptionModel = provider.GetService<DescribableContentViewModel>();
            if(m_descriptionModel == null) {
                throw new ArgumentException();
            }
            m_viewModel = provider.GetService<AdditionalLoadProofViewModel>();
            if (m_viewModel == null) {
                throw new ArgumentException();
            }
        
            m_positionProviderListener = new PropertyChangedListener<PositionProvider>(m_positionProvider, true);
            m_positionProviderListener.RegisterCallback(m_positionChangedTrigger, OnPositionChanged);
            OnPositionChanged(m_positionProvider, new PropertyChangedEventArgs(m_positionChangedTrigger));           
        }

        public void Start() {
            if (!m_isRunning) {
                if (m_positionListener != null) {
                    m_positionListener.RegisterCallback(m_designCodeChangedTrigger, OnDesignCodeChanged);                   
                }
                m_isRunning = true;
                // m_isRunning must already be true here. OnPositionChanged then removes the
                // callback just registered, builds a fresh listener, registers again and calls
                // OnDesignCodeChanged once. With no position loaded, it only clears the listener.
                OnPositionChanged(m_positionProvider, new PropertyChangedEventArgs(m_positionChangedTrigger));                
            }
        }

        public void Stop() {
            if (m_isRunning) {
                if (m_positionListener != null) {
                    m_positionListener.DeregisterCallback(m_designCodeChangedTrigger);                    
                }
                m_isRunning = false;
            }
        }

        private void OnPositionChanged(AbstractModelProvider<IPosition> sender, PropertyChangedEventArgs args) {
            // The callback is removed from the old listener before it is replaced, so design-code
            // changes on the previous position are ignored.
            if (m_isRunning && m_positionListener != null) {
                m_positionListener.DeregisterCallback(m_designCodeChangedTrigger);
            }
            if (sender.Model == null) {
                m_positionListener = null;
                return;
            }
            m_positionListener = new PropertyChangedListener<IPosition>(sender.Model, true);
            if (m_isRunning) {
                m_positionListener.RegisterCallback(m_designCodeChangedTrigger, OnDesignCodeChanged);                
                OnDesignCodeChanged(sender.Model, new PropertyChangedEventArgs(m_designCodeChangedTrigger));
            }
        }

        private void OnDesignCodeChanged(IPosition sender, PropertyChangedEventArgs args) {
            // The new design code is not read. Each call sets IsVisible to false, and the
            // selection becomes None when IsVisible reads false after that.
            m_descriptionModel.IsVisible = false;
            if (!m_descriptionModel.IsVisible) {
                m_viewModel.SelectedItem = EAdditionalLoadProof.None;
            }
        }
    }
}
