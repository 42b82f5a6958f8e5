/*
 * Holds a header and a content object for an input row, raising property-changed only on a real
 * change; the generic subclass re-exposes both through typed properties backed by the same fields.
 */
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public class InputViewModel : AbstractBindableViewModel, IContentViewModel
    {
        private static readonly PropertyChangedEventArgs m_contentArgs = EventExtensions.CreatePropertyChangedArgs<InputViewModel>(o => o.Content);
        private static readonly PropertyChangedEventArgs m_headerArgs = EventExtensions.CreatePropertyChangedArgs<InputViewModel>(o => o.Header);

        private object m_content;
        private object m_header;

        public InputViewModel()
        {
        }

        public object Content
        {
            get => m_content;
            set
            {
                // object.Equals compares by value, so an equal replacement, such as a second boxed
                // 5 for a stored 5, raises nothing.
                if (!Equals(m_content, value))
                {
                    m_content = value;
                    firePropertyChangedEvent(m_contentArgs);
                }
            }
        }

        public object Header
        {
            get => m_header;
            set
            {
                if (!Equals(m_header, value))
                {
                    m_header = value;
                    firePropertyChangedEvent(m_headerArgs);
                }
            }
        }
    }

    public class InputViewModel<HeaderType, ContentType> : InputViewModel, FentaVan.Windows.ViewModels.IContentViewModel<ContentType>
    {
        public InputViewModel()
        {
            // For value types these store boxed defaults so the typed getters can unbox right
            // away; for reference types they leave null and raise nothing.
            Header = default(HeaderType);
            Content = default(ContentType);
        }

        new public ContentType Content
        {
            // The cast throws InvalidCastException if a value of another type was stored through
            // the non-generic property.
            get => (ContentType)base.Content;
            set => base.Content = value;
        }

        new public HeaderType Header
        {
            get => (HeaderType)base.Header;
            set => base.Header = value;
        }
    }
}
