/*
 * Holds a check box's content and checked state, raising property-changed only on real changes;
 * the generic subclass adds a typed Content view over the same stored object.
 */
using FentaVan.Bindings.Storage;
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public class CheckBoxViewModel : AbstractBindableViewModel, IContentViewModel
    {
        private static readonly PropertyChangedEventArgs m_contentArgs = EventExtensions.CreatePropertyChangedArgs<CheckBoxViewModel>(o => o.Content);
        private static readonly PropertyChangedEventArgs m_isCheckedArgs = EventExtensions.CreatePropertyChangedArgs<CheckBoxViewModel>(o => o.IsChecked);

        private object m_content;
        private bool m_isChecked;

        public CheckBoxViewModel()
        {
        }

        public object Content
        {
            get => m_content;
            set
            {
                if (!Equals(m_content, value))
                {
                    m_content = value;
                    firePropertyChangedEvent(m_contentArgs);
                }
            }
        }

        public bool IsChecked
        {
            get => m_isChecked;
            set
            {
                if (!Equals(m_isChecked, value))
                {
                    m_isChecked = value;
                    firePropertyChangedEvent(m_isCheckedArgs);
                }
            }
        }
    }

    /// <summary>
    /// Hides Content with a typed property; reads and writes go through the base property, so both
    /// views see the same value.
    /// </summary>
    public class CheckBoxViewModel<ContentType> : CheckBoxViewModel, FentaVan.Windows.ViewModels.IContentViewModel<ContentType>
    {
        public CheckBoxViewModel()
        {
            // For a value type this stores a boxed default, so the typed getter does not unbox a
            // null right after construction; for a reference type it equals the existing null and
            // raises nothing.
            Content = default(ContentType);
        }

        public new ContentType Content
        {
            get => (ContentType)base.Content;
            set => base.Content = value;
        }
    }
}
