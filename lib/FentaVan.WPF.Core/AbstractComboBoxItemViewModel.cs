using System.ComponentModel;

namespace FentaVan.WPF.Controls
{
    /// <summary>
    /// One entry of a combo box; Content is the object the entry stands for.
    /// </summary>
    public abstract class AbstractComboBoxItemViewModel : AbstractViewModel
    {
        private static readonly PropertyChangedEventArgs m_contentArgs = new PropertyChangedEventArgs("Content");

        private object m_content;

        public object Content
        {
            get { return m_content; }
            set
            {
                if (!object.Equals(m_content, value))
                {
                    m_content = value;
                    firePropertyChangedEvent(m_contentArgs);
                }
            }
        }
    }
}
