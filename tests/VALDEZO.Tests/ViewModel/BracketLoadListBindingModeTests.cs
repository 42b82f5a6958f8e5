/*
 * Checks two binding modes of BindingCollection with a small notifying class: NewBindingMode set
 * on the collection decides the mode of every binding added after it. OnTargetUpdated leaves the
 * target untouched until ForceTargetUpdate, then writes the current source value through the
 * converter. OneTime writes once when the binding is added and ignores later source changes.
 */
namespace VALDEZO.Tests.ViewModel
{
    using System.ComponentModel;
    using FentaVan.Bindings;
    using FentaVan.Bindings.Storage;
    using Xunit;

    /// <summary>
    /// 050 BracketLoadListViewModel adds its LoadsSource binding in 067's OnTargetUpdated mode (the
    /// rows are rebuilt only when it forces the update) and its header unit bindings in OneTime
    /// mode (written once when added).
    /// </summary>
    public class BracketLoadListBindingModeTests
    {
        /// <summary>
        /// Raises PropertyChanged on every set, even with an equal value, so a binding can see each
        /// change of the source.
        /// </summary>
        private sealed class Holder : INotifyPropertyChanged
        {
            private string m_value;

            public event PropertyChangedEventHandler PropertyChanged;

            public string Value
            {
                get { return m_value; }
                set { m_value = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value))); }
            }
        }

        [Fact]
        public void OnTargetUpdated_WritesOnlyWhenForced()
        {
            var source = new Holder { Value = "a" };
            var target = new Holder();
            var bindings = new BindingCollection { NewBindingMode = BindingMode.OnTargetUpdated };

            var node = bindings.AddOneWay(() => source.Value, () => target.Value, v => v + "!");
            // In OnTargetUpdated mode, adding the binding writes nothing, so the target keeps its
            // initial null.
            Assert.Null(target.Value);

            source.Value = "b";
            // The source raised PropertyChanged, yet the target does not follow it.
            Assert.Null(target.Value);

            node.ForceTargetUpdate();
            // The converter runs at force time on the current value "b" and gives "b!", so the
            // earlier value "a" is never written.
            Assert.Equal("b!", target.Value);
            Assert.Equal(BindingMode.OnTargetUpdated, node.Mode);
        }

        [Fact]
        public void OneTime_WritesWhenAdded_ThenDoesNotFollow()
        {
            var source = new Holder { Value = "mm" };
            var target = new Holder();
            var bindings = new BindingCollection { NewBindingMode = BindingMode.OneTime };

            var node = bindings.AddOneWay(() => source.Value, () => target.Value);
            // In OneTime mode the value is written as soon as the binding is added.
            Assert.Equal("mm", target.Value);

            source.Value = "cm";
            // The later change to "cm" is not passed on, and the target keeps "mm".
            Assert.Equal("mm", target.Value);
            Assert.Equal(BindingMode.OneTime, node.Mode);
        }
    }
}
