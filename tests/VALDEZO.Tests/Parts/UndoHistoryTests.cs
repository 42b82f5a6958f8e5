using SellaVia.UndoRedo;
using Xunit;

namespace VALDEZO.Tests.Parts
{
    /// <summary>
    /// Limits of the undo history of SellaVia.UndoRedo behind the view controller's undo and redo.
    /// </summary>
    public class UndoHistoryTests
    {
        [Fact]
        public void History_KeepsOnlyTheNewestChanges_AndANewChangeDropsRedo()
        {
            var provider = new UndoRedoProviderBase<string>(2);
            provider.Save("s1", "first");
            provider.Save("s2", "second");
            provider.Save("s3", "third");

            // Capacity 2: the oldest state "s1" is gone.
            Assert.Equal("s3", provider.Undo("s4"));
            Assert.Equal("s2", provider.Undo("s3"));
            Assert.False(provider.CanUndo());
            Assert.Null(provider.Undo("s2"));

            Assert.Equal("s3", provider.Redo("s2"));
            provider.Save("s3", "other");
            Assert.False(provider.CanRedo());
            Assert.Null(provider.Redo("x"));
        }
    }
}
