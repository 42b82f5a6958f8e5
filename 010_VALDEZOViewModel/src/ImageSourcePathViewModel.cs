/*
 * Holds an image's source path and its width and height for binding, raising property-changed only
 * on a real change.
 */
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public class ImageSourcePathViewModel : AbstractControlViewModel
    {
        /// <summary>
        /// Instance fields, not static, so every view model builds its own three event-args
        /// objects.
        /// </summary>
        private readonly PropertyChangedEventArgs m_sourceArgs = EventExtensions.CreatePropertyChangedArgs<ImageSourcePathViewModel>(o => o.Source);
        private readonly PropertyChangedEventArgs m_widthArgs = EventExtensions.CreatePropertyChangedArgs<ImageSourcePathViewModel>(o => o.Width);
        private readonly PropertyChangedEventArgs m_heightArgs = EventExtensions.CreatePropertyChangedArgs<ImageSourcePathViewModel>(o => o.Height);

        public ImageSourcePathViewModel()
        {
        }

        private string m_source;
        public string Source
        {
            get => m_source;
            set
            {
                // Ordinal comparison; a null and an empty path count as different values.
                if (!string.Equals(m_source, value))
                {
                    m_source = value;
                    firePropertyChangedEvent(m_sourceArgs);
                }
            }
        }

        /// <summary>
        /// NaN is WPF's value for an unset Width or Height, so the image sizes itself until a
        /// number is assigned.
        /// </summary>
        private double m_width = double.NaN;
        public double Width
        {
            get => m_width;
            set
            {
                // Equals on boxed doubles treats NaN as equal to NaN, so resetting an unsized
                // dimension to NaN raises nothing.
                if (!Equals(m_width, value))
                {
                    m_width = value;
                    firePropertyChangedEvent(m_widthArgs);
                }
            }
        }
        private double m_height = double.NaN;
        public double Height
        {
            get => m_height;
            set
            {
                if (!Equals(m_height, value))
                {
                    m_height = value;
                    firePropertyChangedEvent(m_heightArgs);
                }
            }
        }
    }
}
