using System.ComponentModel;

namespace FentaVan.WPF.Controls
{
    /// <summary>
    /// View model of a control that can be switched on and off; enabled at start.
    /// </summary>
    public abstract class AbstractControlViewModel : AbstractViewModel
    {
        private static readonly PropertyChangedEventArgs m_isEnabledArgs = new PropertyChangedEventArgs("IsEnabled");

        private bool m_isEnabled = true;

        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set
            {
                if (m_isEnabled != value)
                {
                    m_isEnabled = value;
                    firePropertyChangedEvent(m_isEnabledArgs);
                }
            }
        }
    }
}
