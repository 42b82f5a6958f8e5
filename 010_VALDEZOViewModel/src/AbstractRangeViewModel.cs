/*
 * Holds a double minimum, maximum and value for range controls and raises a property-changed event
 * when any of them actually changes. The three are set independently: nothing here keeps Value
 * between Minimum and Maximum or orders the two bounds.
 */
using System.ComponentModel;
using FentaVan.Bindings.Storage;
using FentaVan.Extensions;

namespace VALDEZO.ViewModel
{
    public abstract class AbstractRangeViewModel : AbstractBindableViewModel
    {
        /// <summary>
        /// Static, so the three event-args objects are built once and shared by every instance.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_minimumArgs = EventExtensions.CreatePropertyChangedArgs<AbstractRangeViewModel>(o => o.Minimum);
        private static readonly PropertyChangedEventArgs m_maximumArgs = EventExtensions.CreatePropertyChangedArgs<AbstractRangeViewModel>(o => o.Maximum);
        private static readonly PropertyChangedEventArgs m_valueArgs = EventExtensions.CreatePropertyChangedArgs<AbstractRangeViewModel>(o => o.Value);

        private double m_minimum;
        private double m_maximum;
        private double m_value;

        public AbstractRangeViewModel()
        {
        }

        public double Minimum
        {
            get => m_minimum;
            set
            {
                // Equals boxes both doubles and compares them with Double.Equals, which treats NaN
                // as equal to NaN, so assigning NaN to a field that already holds NaN raises
                // nothing.
                if (!Equals(m_minimum, value))
                {
                    m_minimum = value;
                    firePropertyChangedEvent(m_minimumArgs);
                }
            }
        }

        public double Maximum
        {
            get => m_maximum;
            set
            {
                if (!Equals(m_maximum, value))
                {
                    m_maximum = value;
                    firePropertyChangedEvent(m_maximumArgs);
                }
            }
        }

        public double Value
        {
            get => m_value;
            set
            {
                if (!Equals(m_value, value))
                {
                    m_value = value;
                    firePropertyChangedEvent(m_valueArgs);
                }
            }
        }
    }
}
