using System;

namespace SellaVia.Math
{
    /// <summary>
    /// Number helpers for printing and geometry.
    /// </summary>
    public static class MathPlus
    {
        /// <summary>
        /// Formats value with at least minDecimals and at most maxDecimals decimals (current
        /// culture); if maxDecimals is below minDecimals, minDecimals are shown.
        /// E.g. (1.5, 0, 2) gives "1.5", (1.0, 0, 2) gives "1", (1.0, 1, 3) gives "1.0".
        /// </summary>
        public static string FormatString(double value, int minDecimals, int maxDecimals)
        {
            int optional = System.Math.Max(0, maxDecimals - minDecimals);
            string format = "0";
            if (minDecimals + optional > 0)
            {
                format += "." + new string('0', minDecimals) + new string('#', optional);
            }
            return value.ToString(format);
        }

        /// <summary>
        /// Rounds value up to the next whole number and returns it as T, e.g. RoundUp&lt;int&gt;(7.2) gives 8.
        /// </summary>
        public static T RoundUp<T>(double value)
        {
            return (T)Convert.ChangeType(System.Math.Ceiling(value), typeof(T));
        }
    }
}
