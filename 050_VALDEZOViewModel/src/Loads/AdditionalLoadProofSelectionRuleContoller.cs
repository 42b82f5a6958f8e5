/*
 * Forces the position's load type to characteristic whenever its additional load proof is fatigue
 * loading. The constructor listens for Model changes on the PositionProvider and at once builds a
 * listener for the position that is already loaded. Start and Stop then add or remove the callback
 * for Loads.AdditionalLoadProof on that listener. When the provider switches position, the
 * callback moves to the new position and, while running, the rule is applied to it at once.
 */
using System;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel.Loads {
    public sealed class AdditionalLoadProofSelectionRuleContoller : IBackgroundController {        

        private const string m_positionChangedTrigger = nameof(PositionProvider.Model);
        /// <summary>
        /// This is a dotted path, so the listener reacts to the nested AdditionalLoadProof of the
        /// position's Loads, not to a property of the position itself.
        /// </summary>
        private const string m_additionalLoadProofChangedTrigger = nameof(IPosition.Loads) + "." + nameof(ILoads.AdditionalLoadProof);

        private readonly PropertyChangedListener<PositionProvider> m_positionProviderListener;
        private PropertyChangedListener<IPosition> m_positionListener;
        private bool m_isRunning;

        /// <summary>
        /// A missing PositionProvider raises ArgumentException.
        /// </summary>
        public AdditionalLoadProofSelectionRuleContoller(IServiceProvider provider) {
            var positionProvider = provider.ThrowIfNull(nameof(provider)).GetService<PositionProvider>();
            if (positionProvider == null) {
                throw new ArgumentException();
            }
            
            m_positionProviderListener = new PropertyChangedListener<PositionProvider>(positionProvider, true);
            m_positionProviderListener.RegisterCallback(m_positionChangedTrigger, OnPositionChanged);
            // No change event arrives for a position that is already loaded, so the handler is
            // called directly. Because m_isRunning is still false here, it only creates the
            // listener and registers nothing.
            OnPositionChanged(positionProvider, new PropertyChangedEventArgs(m_positionChangedTrigger));
        }

        /// <summary>
        /// Calling Start again has no effect. It registers the callback but does not apply the rule
        /// to the current value. If no position is loaded yet, OnPositionChanged registers the
        /// callback later.
        /// </summary>
        public void Start() {
            if (!m_isRunning) {
                if (m_positionListener != null) {
                    m_positionListener.RegisterCallback(m_additionalLoadProofChangedTrigger, OnAdditionalLoadProofChanged);
                }                
                m_isRunning = true;
            }
        }

        public void Stop() {
            if (m_isRunning) {
                if (m_positionListener != null) {
                    m_positionListener.DeregisterCallback(m_additionalLoadProofChangedTrigger);
                }
                m_isRunning = false;
            }
        }

        private void OnPositionChanged(AbstractModelProvider<IPosition> sender, PropertyChangedEventArgs args) {
            // The old listener's callback is removed first, so the previous position no longer
            // drives the rule after the switch.
            if (m_isRunning && m_positionListener != null) {
                m_positionListener.DeregisterCallback(m_additionalLoadProofChangedTrigger);
            }
            if (sender.Model == null) {
                // With no position, the listener is null, so Start and Stop skip registration
                // until a position arrives.
                m_positionListener = null;
                return;
            }
            m_positionListener = new PropertyChangedListener<IPosition>(sender.Model, true);
            if (m_isRunning) {
                m_positionListener.RegisterCallback(m_additionalLoadProofChangedTrigger, OnAdditionalLoadProofChanged);
                OnAdditionalLoadProofChanged(sender.Model, new PropertyChangedEventArgs(m_additionalLoadProofChangedTrigger));
            }
        }

        private void OnAdditionalLoadProofChanged(IPosition sender, PropertyChangedEventArgs args) {            
            // Only FatigueLoading acts. Any other value leaves LoadType as it is, so moving away
            // from fatigue loading does not restore an earlier load type.
            if(sender.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading) {                
                sender.Loads.LoadType = ELoadType.characteristic;
            }            
        }        
    }
}
