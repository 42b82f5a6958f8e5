using FentaVan.Extensions;
using Xunit;

namespace VALDEZO.Tests.Common
{
    /// <summary>
    /// A custom rail length is rounded to 5 mm steps, and to whole millimetres under CEN.
    /// </summary>
    public class CustomRailLengthRoundingTests
    {
        [Theory]
        [InlineData(1002.4, 5, 1000.0)]
        [InlineData(1002.5, 5, 1005.0)]
        [InlineData(1007.6, 5, 1010.0)]
        [InlineData(1002.4, 1, 1002.0)]
        public void LengthIsRoundedToNearestMultiple(double length, int factor, double expected)
        {
            Assert.Equal(expected, length.RoundCommonFactor(factor), 9);
        }
    }
}
