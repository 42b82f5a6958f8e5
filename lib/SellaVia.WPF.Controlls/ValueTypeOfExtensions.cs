using System.Text.RegularExpressions;

namespace SellaVia.WPF.Controlls
{
    /// <summary>
    /// Input rules of the value types: which texts a text box of that type may hold while the
    /// user types (so "-" and "1," pass, as they lead to a number). Point and comma both count as
    /// decimal separator.
    /// </summary>
    public static class ValueTypeOfExtensions
    {
        private static readonly Regex m_integer = new Regex(@"^-?\d*$");
        private static readonly Regex m_decimal = new Regex(@"^-?\d*([.,]\d*)?$");
        private static readonly Regex m_positiveDecimal = new Regex(@"^\d*([.,]\d*)?$");

        public static bool Accepts(this ValueTypeOf valueType, string text)
        {
            switch (valueType)
            {
                case ValueTypeOf.INTEGER:
                    return m_integer.IsMatch(text);
                case ValueTypeOf.DECIMAL:
                case ValueTypeOf.Distance:
                    return m_decimal.IsMatch(text);
                case ValueTypeOf.POSITIVE_DECIMAL:
                case ValueTypeOf.Length:
                case ValueTypeOf.Linear:
                    return m_positiveDecimal.IsMatch(text);
                default:
                    return true;
            }
        }
    }
}
