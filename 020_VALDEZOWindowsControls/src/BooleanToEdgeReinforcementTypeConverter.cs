/*
 * Maps an EEdgeReinforcementType to a bool for two-way binding: compact reads as true and any
 * other value as false, and writing back gives compact for true and normal for false.
 */
using VALDEZO.Contracts;
using System;
using System.Windows.Data;

namespace VALDEZO.Windows.Controls
{
    class BooleanToEdgeReinforcementTypeConverter : IValueConverter
    {
        public BooleanToEdgeReinforcementTypeConverter()
        {
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws for null or any value that is not an
            // EEdgeReinforcementType.
            return EEdgeReinforcementType.compact == (EEdgeReinforcementType)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value? EEdgeReinforcementType.compact: EEdgeReinforcementType.normal;
        }
    }
}
