/*
 * Toggle button view model: a button view model with a checked flag that raises a change
 * notification only when the flag actually flips, using event arguments built once for the type.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.Extensions;


namespace FentaVan.Windows.ViewModels {
    /// <summary>
    /// Toggle Button의 ViewModel을 나타냅니다.
    /// </summary>
    public class ToggleButtonViewModel : ButtonViewModel {

        private bool m_isChecked;


        public bool IsChecked {
            get { return m_isChecked; }
            set {
                if (!Equals(m_isChecked, value)) {
                    m_isChecked = value;
                    this.firePropertyChangedEvent(m_isCheckedArgs);
                }
            }
        }


        /// <summary>
        /// Shared by all instances and reused on every IsChecked change.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_isCheckedArgs = ((Expression<Func<ToggleButtonViewModel, object>>)(o => o.IsChecked)).CreatePropertyChangedArgs();
    }


}
