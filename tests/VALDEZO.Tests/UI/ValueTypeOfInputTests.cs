using SellaVia.WPF.Controlls;
using Xunit;

namespace VALDEZO.Tests.UI
{
    /// <summary>
    /// Input of the measurement and text boxes (TextBoxValueTypeOfBehavior): what each value
    /// type lets the user type.
    /// </summary>
    public class ValueTypeOfInputTests
    {
        [Theory]
        [InlineData(ValueTypeOf.STRING, "abc -1,5", true)]
        [InlineData(ValueTypeOf.INTEGER, "-12", true)]
        [InlineData(ValueTypeOf.INTEGER, "1.5", false)]
        [InlineData(ValueTypeOf.DECIMAL, "-1,5", true)]
        [InlineData(ValueTypeOf.DECIMAL, "1.5.", false)]
        [InlineData(ValueTypeOf.POSITIVE_DECIMAL, "12.", true)]
        [InlineData(ValueTypeOf.Length, "-1", false)]
        public void Value_type_accepts_only_text_leading_to_its_kind_of_number(ValueTypeOf valueType, string text, bool accepted)
        {
            Assert.Equal(accepted, valueType.Accepts(text));
        }
    }
}
