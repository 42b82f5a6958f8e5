/*
 * Conversion helpers for view-model input. DefaultConverter first asks the target type's converter
 * to convert from the source type, then the source type's converter to convert to the target, and
 * throws ArgumentException when neither can.
 */
using System;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
	internal static class OutSource
	{
		public static TargetType DefaultConverter<SourceType, TargetType>(SourceType source)
		{
			{
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(TargetType));
				if (converter.CanConvertFrom(typeof(SourceType)))
				{
					return (TargetType)converter.ConvertFrom(source);
				}
			}
			{
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(SourceType));
				if (converter.CanConvertTo(typeof(TargetType)))
				{
					return (TargetType)converter.ConvertTo(source, typeof(TargetType));
				}
			}

			throw new ArgumentException("Standardkonvertierung kann nicht durchgeführt werden.", nameof(source));
		}

		public static int TextToIntegerConverter(string text)
		{
			int result = 0;
			// Text that cannot be parsed, including null, yields 0 because the TryParse result is
			// ignored.
			int.TryParse(text, out result);
			return result;
		}

		public static double TextToDoubleConverter(string text)
		{
			double result = 0;
			double.TryParse(text, out result);
			return result;
		}
	}
}
