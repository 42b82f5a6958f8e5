using System;
using System.Windows;
using System.Windows.Data;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// By default this converts bool to Visibility. With Inverted set, Convert and ConvertBack
    /// swap, so the source is a Visibility and the target a bool.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        private bool m_inverted;
        private bool m_not;

        #region Properties
        /// <summary>
        /// Inverts the conversion direction
        /// </summary>
        public bool Inverted
        {
            get => m_inverted;

            set => m_inverted = value;
        }

        /// <summary>
        /// negates the value
        /// </summary>
        public bool Not
        {
            get => m_not;

            set => m_not = value;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Tries to convert the value from one to another
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Not is applied by XOR in both directions. For example, with Not set, true maps to
            // Collapsed and Visible maps back to false.
            if (!Inverted)
            {
                return BoolToVisibility(value);
            }
            else
            {
                return VisibilityToBool(value);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!Inverted)
            {
                return VisibilityToBool(value);
            }
            else
            {
                return BoolToVisibility(value);
            }
        }

        /// <summary>
        /// Converts the given visibility to boolean
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private object VisibilityToBool(object value)
        {
            if (!(value is Visibility))
            {
                // Input of the wrong type returns UnsetValue, so the binding falls back to its
                // fallback or default value instead of throwing.
                return DependencyProperty.UnsetValue;
            }

            // Hidden and Collapsed both count as not visible. For example, Hidden with Not unset
            // gives false.
            return ((Visibility)value == Visibility.Visible) ^ Not;
        }

        /// <summary>
        /// Converts the given boolean to a visibility
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private object BoolToVisibility(object value)
        {
            if (!(value is bool))
            {
                return DependencyProperty.UnsetValue;
            }

            // False becomes Collapsed, not Hidden, so the element takes no layout space.
            return ((bool)value) ^ Not ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion
    }
}
