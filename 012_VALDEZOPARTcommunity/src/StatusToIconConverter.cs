/*
 * Turns a position status into an image path by using the enum's integer value as an index into
 * the status image list. Converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VALDEZO.PARTcommunity
{
  internal class StatusToIconConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return new ImageSourceProvider().StatusImageSources[(int)(Contracts.EPositionStatus)value];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
