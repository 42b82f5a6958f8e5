/*
 * Unit conversion factors, tolerance-based double comparison and culture-dependent number
 * formatting for the calculation.
 */
using System;

namespace SellaVia.BiaxialBending
{
    public static class CalcUtils
    {
        /// <summary>
        /// Absolute tolerance read by both AreEqual and More at call time.
        /// </summary>
        public static double DOUBLE_ZERO = 1e-6;

        public static double _KN_TO_N_(double x)
        {
            return x * 1000;
        }

        public static double _N_TO_KN_(double x)
        {
            return x * 0.001;
        }

        public static double _MPA_TO_PA_(double x)
        {
            return x * 1E6;
        }

        public static double _PA_TO_MPA_(double x)
        {
            return x * 1E-6;
        }

        public static double _M_TO_MM_(double x)
        {
            return x * 1E3;
        }

        public static double _MM_TO_M_(double x)
        {
            return x * 0.001;
        }

        /// <summary>
        /// Equal when the gap is under 1e-6, so AreEqual(1.0, 1.0000005) is true.
        /// </summary>
        public static bool AreEqual(double d1, double d2)
        {
            return (Math.Abs(d1 - d2) < DOUBLE_ZERO);
        }

        /// <summary>
        /// True only when d1 exceeds d2 by more than the tolerance, so More(1.0000005, 1.0) is
        /// false.
        /// </summary>
        public static bool More(double d1, double d2)
        {
            return ((d1 - d2) > DOUBLE_ZERO);
        }

        public static double StrToDouble(string s)
        {
            double result;
            // Null or unparseable text gives 0, since TryParse sets the output to zero on failure.
            double.TryParse(s, out result);
            return result;
        }

        public static string DoubleToStr(double value)
        {
            return string.Format("{0:0.00}", value);
        }
    }
}
