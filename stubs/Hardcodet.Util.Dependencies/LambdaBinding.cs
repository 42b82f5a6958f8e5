// Stand-in for Hardcodet.Util.Dependencies ("Lambda Dependencies" by Philipp Sumi, not served by any
// registry): bindings between two lambda expressions that keep the target (and, two-way, the source)
// in step. Written from the calls in FentaVan.Bindings (067): BindOneWay, BindTwoWay, the
// LambdaBinding<,> properties and Dispose.
namespace Hardcodet.Util.Dependencies
{
    using System;
    using System.Linq.Expressions;

    /// <summary>
    /// A live binding between two dependency chains. Dispose it to end the binding.
    /// </summary>
    public abstract class LambdaBinding : IDisposable
    {
        /// <summary>
        /// Binds <paramref name="target"/> to <paramref name="source"/>: the target is set at once
        /// and again whenever the source chain changes. A broken source chain sets
        /// <paramref name="defaultValue"/>.
        /// </summary>
        public static LambdaBinding BindOneWay<TSource, TTarget>(
            Expression<Func<TSource>> source,
            Expression<Func<TTarget>> target,
            Func<TSource, TTarget> forwardConverter = null,
            TTarget defaultValue = default(TTarget))
        {
            return new LambdaBinding<TSource, TTarget>(source, target, forwardConverter, null, defaultValue, false);
        }

        /// <summary>
        /// As <see cref="BindOneWay{TSource,TTarget}"/>, and a change of the target chain is
        /// written back to the source through <paramref name="reverseConverter"/>.
        /// </summary>
        public static LambdaBinding BindTwoWay<TSource, TTarget>(
            Expression<Func<TSource>> source,
            Expression<Func<TTarget>> target,
            Func<TSource, TTarget> forwardConverter = null,
            Func<TTarget, TSource> reverseConverter = null,
            TTarget defaultValue = default(TTarget))
        {
            return new LambdaBinding<TSource, TTarget>(source, target, forwardConverter, reverseConverter, defaultValue, true);
        }

        /// <summary>
        /// Ends the binding.
        /// </summary>
        public abstract void Dispose();
    }


    /// <summary>
    /// A binding from a <typeparamref name="TSource"/> chain to a <typeparamref name="TTarget"/> chain.
    /// </summary>
    public class LambdaBinding<TSource, TTarget> : LambdaBinding
    {
        /// <summary>Set while one side is being written, so its change notice is not sent back.</summary>
        private bool m_updating;

        /// <summary>The object that held the target member at the last update.</summary>
        private object m_targetOwner;

        internal LambdaBinding(
            Expression<Func<TSource>> source,
            Expression<Func<TTarget>> target,
            Func<TSource, TTarget> forwardConverter,
            Func<TTarget, TSource> reverseConverter,
            TTarget defaultValue,
            bool isTwoWay)
        {
            this.SourceDependency = DependencyBuilder.CreateDependency(source);
            this.TargetDependency = DependencyBuilder.CreateDependency(target);
            this.ForwardConverter = forwardConverter;
            this.ReverseConverter = reverseConverter;
            this.DefaultValue = defaultValue;
            this.IsTwoWayBinding = isTwoWay;

            this.SourceDependency.DependencyChanged += this.OnSourceChanged;
            this.TargetDependency.DependencyChanged += this.OnTargetChanged;

            this.UpdateTarget();
        }

        /// <summary>Gets the source chain.</summary>
        public DependencyNode<TSource> SourceDependency { get; private set; }

        /// <summary>Gets the target chain.</summary>
        public DependencyNode<TTarget> TargetDependency { get; private set; }

        /// <summary>Gets the converter from source to target values (null: the value is cast).</summary>
        public Func<TSource, TTarget> ForwardConverter { get; private set; }

        /// <summary>Gets the converter from target to source values (null: the value is cast).</summary>
        public Func<TTarget, TSource> ReverseConverter { get; private set; }

        /// <summary>Gets the value the target gets while the source chain is broken.</summary>
        public TTarget DefaultValue { get; private set; }

        /// <summary>Gets whether target changes are written back to the source.</summary>
        public bool IsTwoWayBinding { get; private set; }

        /// <summary>
        /// Ends the binding: neither chain is watched any longer.
        /// </summary>
        public override void Dispose()
        {
            this.SourceDependency.DependencyChanged -= this.OnSourceChanged;
            this.TargetDependency.DependencyChanged -= this.OnTargetChanged;
            this.SourceDependency.Dispose();
            this.TargetDependency.Dispose();
        }

        private void OnSourceChanged(object sender, EventArgs e)
        {
            this.UpdateTarget();
        }

        private void OnTargetChanged(object sender, EventArgs e)
        {
            if (this.m_updating)
            {
                return;
            }

            // A target chain that was rebuilt (a new object along the way) gets the source value;
            // a changed end value goes back to the source (two-way only).
            if (!ReferenceEquals(this.m_targetOwner, this.TargetDependency.LeafNode.ParentNode.NodeValue))
            {
                this.UpdateTarget();
                return;
            }

            if (!this.IsTwoWayBinding || this.TargetDependency.IsChainBroken || this.SourceDependency.IsChainBroken)
            {
                return;
            }

            var value = this.TargetDependency.LeafValue;
            var sourceValue = this.ReverseConverter != null ? this.ReverseConverter(value) : (TSource)(object)value;

            this.m_updating = true;
            try
            {
                this.SourceDependency.SetLeafValue(sourceValue);
            }
            finally
            {
                this.m_updating = false;
            }
        }

        private void UpdateTarget()
        {
            this.m_targetOwner = this.TargetDependency.LeafNode.ParentNode.NodeValue;
            if (this.m_updating || this.TargetDependency.IsChainBroken)
            {
                return;
            }

            TTarget value;
            if (this.SourceDependency.IsChainBroken)
            {
                value = this.DefaultValue;
            }
            else if (this.ForwardConverter != null)
            {
                value = this.ForwardConverter(this.SourceDependency.LeafValue);
            }
            else
            {
                value = (TTarget)(object)this.SourceDependency.LeafValue;
            }

            this.m_updating = true;
            try
            {
                this.TargetDependency.SetLeafValue(value);
            }
            finally
            {
                this.m_updating = false;
            }
        }
    }
}
