/*
 * Base for this namespace's control view models: adds a visibility flag that notifies only when
 * its value flips, and exposes the inherited enabled state through IControlViewModel.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;


namespace FentaVan.Windows.ViewModels {
    public abstract class AbstractControlViewModel : FentaVan.WPF.Controls.AbstractControlViewModel, IControlViewModel {


        #region IControlViewModel 메시지

        /// <summary>
        /// Starts true, so a new control counts as visible until it is set otherwise.
        /// </summary>
        private bool m_isVisible = true;


        public bool IsVisible {
            get {
                return m_isVisible;
            }
            set {
                if (!m_isVisible.Equals(value)) {
                    m_isVisible = value;
                    firePropertyChangedEvent(m_isVisibleArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs m_isVisibleArgs = ((Expression<Func<AbstractControlViewModel, object>>)(o => o.IsVisible)).CreatePropertyChangedArgs();


        /// <summary>
        /// Explicit forwarding to the inherited IsEnabled, so the interface and the base class read
        /// and write one shared value.
        /// </summary>
        bool IControlViewModel.IsEnabled {
            get { return base.IsEnabled; }
            set { base.IsEnabled = value; }
        }


        #endregion


    }


}
