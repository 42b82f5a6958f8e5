/*
 * Converts an integer row index into alternating row backgrounds: odd values get a
 * half-transparent sky blue brush and even values get white.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Data;

namespace VALDEZO.PARTcommunity
{
  public class ListviewItemBackgroundConverter : IValueConverter
  {
    private SolidColorBrush _brush = new SolidColorBrush(Colors.SkyBlue);

    public ListviewItemBackgroundConverter()
    {
      _brush.Opacity = 0.5;
    }


    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The value must be a boxed int. E.g. 3 gives the shaded brush and 4 gives white.
      return ((int)value % 2 != 0) ? _brush : Brushes.White;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
