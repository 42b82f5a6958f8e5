using System;

namespace FentaVan.Extensions
{
    public static class NumberExtensions
    {
        /// <summary>
        /// Rounds to the nearest multiple of <paramref name="factor"/> (halves away from zero):
        /// 1002.5 with factor 5 gives 1005.
        /// </summary>
        public static double RoundCommonFactor(this double value, int factor)
        {
            return Math.Round(value / factor, MidpointRounding.AwayFromZero) * factor;
        }

        /// <summary>
        /// False for NaN, which stands for a value not set (e.g. an automatic bolt diameter).
        /// </summary>
        public static bool IsDefined(this double value)
        {
            return !double.IsNaN(value);
        }
    }
}
