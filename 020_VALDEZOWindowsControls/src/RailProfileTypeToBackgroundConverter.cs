/*
 * Gives Toothed rail profiles a PaleGoldenrod background; every other type returns UnsetValue so
 * the element keeps its fallback or default background.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using VALDEZO.Contracts;
using VALDEZO.ViewModel;

namespace VALDEZO.Windows.Controls
{
    internal class RailProfileTypeToBackgroundConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if ( (ERailProfileType)value == ERailProfileType.Toothed )
            {
                return Brushes.PaleGoldenrod;
            }

            return DependencyProperty.UnsetValue;
        }

        /// <inheritdoc />
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // The comparison is by reference with the shared Brushes instance, so a brush of the
            // same colour that is a different object maps to Smooth.
            if ( (Brush)value == Brushes.PaleGoldenrod )
            {
                return ERailProfileType.Toothed;
            }

            return ERailProfileType.Smooth;
        }
    }
}
