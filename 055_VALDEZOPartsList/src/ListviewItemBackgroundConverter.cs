/*
 * Gives list rows alternating backgrounds from an integer: odd values get a half-transparent
 * sky-blue brush, and even values get plain white.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace VALDEZO.PartsList
{
	class ListviewItemBackgroundConverter : IValueConverter
	{
		private SolidColorBrush _brush = new SolidColorBrush(Colors.SkyBlue);
	
		public ListviewItemBackgroundConverter()
		{
			_brush.Opacity = 0.5;
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value is unboxed to int, so a non-int value throws; negatives still alternate,
			// because -3 % 2 is -1.
			if (((int)value % 2) != 0)
			{
				return _brush;
			}

			return Brushes.White;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
