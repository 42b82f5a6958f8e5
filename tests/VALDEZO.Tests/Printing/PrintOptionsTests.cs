using VALDEZO.Printing;
using Xunit;

namespace VALDEZO.Tests.Printing
{
    /// <summary>
    /// The print options that a print job, the PDF export and the merged printing copy from one
    /// another (PrintOptions.Clone and AdjustValues).
    /// </summary>
    public class PrintOptionsTests
    {
        [Fact]
        public void CloneAndAdjustValues_KeepTheInputFlag()
        {
            var source = new PrintOptions { Input = true, LongPrinting = false };

            var clone = (PrintOptions)source.Clone();
            var adjusted = new PrintOptions();
            adjusted.AdjustValues(source);

            Assert.True(clone.Input);
            Assert.True(adjusted.Input);
            Assert.False(adjusted.LongPrinting);
        }
    }
}
