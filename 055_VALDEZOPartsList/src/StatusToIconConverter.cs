/*
 * Turns an EPositionStatus into the matching status icon path, using the enum's integer value as
 * an index into ImageSourceProvider's list.
 */
using VALDEZO.Contracts;
using System;
using System.Windows.Data;

namespace VALDEZO.PartsList
{
    class StatusToIconConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values outside 0 to 2 throw ArgumentOutOfRangeException.
            return new ImageSourceProvider().StatusImageSources[(int)((EPositionStatus)value)];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
