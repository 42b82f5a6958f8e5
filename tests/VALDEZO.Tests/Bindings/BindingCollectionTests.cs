/*
 * Tests lambda bindings between Node objects. One-way bindings copy a converted source value into
 * the target and follow each link of the source chain; two-way bindings copy in both directions
 * until the node's mode is set to deactivated. Each check reads the other side right after a set,
 * so it relies on Node raising PropertyChanged from inside its setters.
 */
namespace VALDEZO.Tests.Bindings
{
    using System.ComponentModel;
    using FentaVan.Bindings;
    using FentaVan.Bindings.Storage;
    using Xunit;

    /// <summary>
    /// 067 BindingCollection.AddOneWay/AddTwoWay: the lambda bindings keep two properties in step
    /// through INotifyPropertyChanged along the expression's member chain.
    /// </summary>
    public class BindingCollectionTests
    {
        /// <summary>
        /// Node raises PropertyChanged on every set, even when the value is unchanged, so a binding
        /// sees each assignment.
        /// </summary>
        private sealed class Node : INotifyPropertyChanged
        {
            private double m_value;
            private Node m_child;

            public event PropertyChangedEventHandler PropertyChanged;

            public double Value
            {
                get { return m_value; }
                set { m_value = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value))); }
            }

            public Node Child
            {
                get { return m_child; }
                set { m_child = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Child))); }
            }
        }

        [Fact]
        public void AddOneWay_UpdatesTargetFromSourceChain_AndDefaultWhenBroken()
        {
            var source = new Node { Child = new Node { Value = 2 } };
            var target = new Node();
            var bindings = new BindingCollection();

            // The converter multiplies by 10, so the initial 2 becomes 20; -1.0 is the value the
            // target takes once the chain breaks.
            bindings.AddOneWay(() => source.Child.Value, () => target.Value, v => v * 10, -1.0);
            Assert.Equal(20, target.Value);

            source.Child.Value = 3;
            Assert.Equal(30, target.Value);

            // Replacing the middle link, not just the leaf, still updates the target, so the
            // binding follows the whole chain: 4 gives 40.
            source.Child = new Node { Value = 4 };
            Assert.Equal(40, target.Value);

            // With Child null, source.Child.Value cannot be read, so the target gets the fallback
            // -1.
            source.Child = null;
            Assert.Equal(-1, target.Value);

            // One-way: writing the target keeps the written value, and nothing flows back to the
            // source.
            target.Value = 7;
            Assert.Equal(7, target.Value);
        }

        [Fact]
        public void AddTwoWay_WritesBack_UntilNodeIsDeactivated()
        {
            var source = new Node { Value = 1 };
            var target = new Node { Child = new Node() };
            var bindings = new BindingCollection();

            // The returned node is later cast to LambdaBindingNode<double, double> so its Mode can
            // be changed.
            var node = bindings.AddTwoWay(() => source.Value, () => target.Child.Value);
            Assert.Equal(1, target.Child.Value);

            target.Child.Value = 5;
            Assert.Equal(5, source.Value);

            source.Value = 6;
            Assert.Equal(6, target.Child.Value);

            ((FentaVan.Bindings.Nodes.LambdaBindingNode<double, double>)node).Mode = BindingMode.Deactivated;
            // Once deactivated, each side keeps its own write: 8 and 9 do not cross over.
            source.Value = 8;
            target.Child.Value = 9;
            Assert.Equal(8, source.Value);
            Assert.Equal(9, target.Child.Value);
        }
    }
}
