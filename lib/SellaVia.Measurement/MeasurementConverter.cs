using System;
using System.Globalization;
using System.Linq;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Reads numbers typed by the user for a measurement in a given unit.
    /// </summary>
    public static class MeasurementConverter
    {
        /// <summary>
        /// Parses <paramref name="text"/> as a value in <paramref name="unit"/> (current culture).
        /// The text may end with the symbol of another unit of the same type; the value is then
        /// converted into <paramref name="unit"/>. Returns false when the text is no number.
        /// </summary>
        public static bool TryParse<T>(string text, MeasurementUnit<T> unit, out double value)
            where T : MeasurementBase
        {
            value = 0.0;
            if (text == null || unit == null)
            {
                return false;
            }
            string number = text.Trim();
            MeasurementUnit<T> textUnit = unit;
            // The longest symbol that ends the text wins, so "mm" is not read as "m".
            foreach (MeasurementUnit<T> candidate in MeasurementUnit<T>.Units.OrderByDescending(n => n.Symbol.Length))
            {
                if (number.EndsWith(candidate.Symbol, StringComparison.Ordinal))
                {
                    textUnit = candidate;
                    number = number.Substring(0, number.Length - candidate.Symbol.Length).TrimEnd();
                    break;
                }
            }
            double parsed;
            if (!double.TryParse(number, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out parsed))
            {
                return false;
            }
            value = unit.FromBaseunit(textUnit.ToBaseunit(parsed));
            return true;
        }

        /// <summary>
        /// As <see cref="TryParse{T}(string, MeasurementUnit{T}, out double)"/>, for callers passing the
        /// result by reference; <paramref name="value"/> stays unchanged when the text is no number.
        /// </summary>
        public static bool TryParse(string text, MeasurementUnit unit, ref double value)
        {
            double parsed;
            bool result;
            if (unit is MeasurementUnit<Linear>)
            {
                result = TryParse(text, (MeasurementUnit<Linear>)unit, out parsed);
            }
            else if (unit is MeasurementUnit<Pointload>)
            {
                result = TryParse(text, (MeasurementUnit<Pointload>)unit, out parsed);
            }
            else
            {
                result = double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out parsed);
            }
            if (result)
            {
                value = parsed;
            }
            return result;
        }
    }
}
