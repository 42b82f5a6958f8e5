// Stand-in for Hardcodet.Util.Dependencies ("Lambda Dependencies" by Philipp Sumi, not served by any
// registry): the dependency chain built from a lambda such as () => a.B.C. Written from the calls
// in FentaVan.Bindings (067): IsChainBroken, LeafNode.ParentNode.NodeValue, LeafNode.ParentMember,
// NodeExpression, and the change notice LambdaBinding listens to.
namespace Hardcodet.Util.Dependencies
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Reflection;

    /// <summary>
    /// One link of a dependency chain: the value reached through <see cref="ParentMember"/> on the
    /// value of <see cref="ParentNode"/> (the root node holds the value the chain starts from).
    /// </summary>
    public class DependencyNode
    {
        private readonly Expression m_expression;
        private readonly Action m_changed;
        private INotifyPropertyChanged m_observed;
        private Func<object> m_rootValue;

        internal DependencyNode(Expression expression, DependencyNode parentNode, MemberInfo parentMember, Action changed)
        {
            this.m_expression = expression;
            this.ParentNode = parentNode;
            this.ParentMember = parentMember;
            this.m_changed = changed;
        }

        /// <summary>Gets the node whose value holds this node's member (null for the root).</summary>
        public DependencyNode ParentNode { get; private set; }

        /// <summary>Gets the next node of the chain (null for the leaf).</summary>
        public DependencyNode ChildNode { get; internal set; }

        /// <summary>Gets the field or property read on the parent's value (null for the root).</summary>
        public MemberInfo ParentMember { get; private set; }

        /// <summary>Gets the current value of this node.</summary>
        public object NodeValue { get; private set; }

        /// <summary>Gets whether the node has no value to read its member from.</summary>
        public bool IsBroken { get; private set; }

        /// <summary>
        /// Reads this node's value again, and those of the nodes below it.
        /// </summary>
        internal void Refresh(bool observe)
        {
            if (this.ParentNode == null)
            {
                if (this.m_rootValue == null)
                {
                    var constant = this.m_expression as ConstantExpression;
                    var value = constant != null ? constant.Value : null;
                    this.m_rootValue = constant != null || this.m_expression == null
                        ? () => value
                        : Expression.Lambda<Func<object>>(Expression.Convert(this.m_expression, typeof(object))).Compile();
                }

                this.NodeValue = this.m_rootValue();
                this.IsBroken = false;
            }
            else if (this.ParentNode.IsBroken || (this.ParentNode.NodeValue == null && !IsStatic(this.ParentMember)))
            {
                this.NodeValue = null;
                this.IsBroken = true;
            }
            else
            {
                var owner = IsStatic(this.ParentMember) ? null : this.ParentNode.NodeValue;
                var field = this.ParentMember as FieldInfo;
                this.NodeValue = field != null ? field.GetValue(owner) : ((PropertyInfo)this.ParentMember).GetValue(owner, null);
                this.IsBroken = false;
            }

            this.Observe(observe);

            if (this.ChildNode != null)
            {
                this.ChildNode.Refresh(observe);
            }
        }

        /// <summary>
        /// Listens (or stops listening) for changes of the child's member on this node's value.
        /// </summary>
        internal void Observe(bool observe)
        {
            if (!observe && this.ChildNode != null)
            {
                this.ChildNode.Observe(false);
            }

            var target = observe && this.ChildNode != null ? this.NodeValue as INotifyPropertyChanged : null;
            if (ReferenceEquals(target, this.m_observed))
            {
                return;
            }

            if (this.m_observed != null)
            {
                this.m_observed.PropertyChanged -= this.OnPropertyChanged;
            }

            this.m_observed = target;

            if (this.m_observed != null)
            {
                this.m_observed.PropertyChanged += this.OnPropertyChanged;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == this.ChildNode.ParentMember.Name)
            {
                this.ChildNode.Refresh(true);
                this.m_changed();
            }
        }

        private static bool IsStatic(MemberInfo member)
        {
            var field = member as FieldInfo;
            if (field != null)
            {
                return field.IsStatic;
            }

            var getter = ((PropertyInfo)member).GetGetMethod(true);
            return getter != null && getter.IsStatic;
        }
    }


    /// <summary>
    /// The dependency chain of a lambda expression, e.g. () => Model.Material.Weight.
    /// While something listens to <see cref="DependencyChanged"/>, every object of the chain that
    /// implements <see cref="INotifyPropertyChanged"/> is watched.
    /// </summary>
    /// <typeparam name="T">The type of the chain's end value.</typeparam>
    public class DependencyNode<T> : IDisposable
    {
        private EventHandler m_dependencyChanged;

        internal DependencyNode(Expression<Func<T>> expression)
        {
            this.NodeExpression = expression;

            // Walk the member accesses down to the start of the chain (a closure, a constant, a
            // static member or any other expression that is evaluated as a whole).
            var members = new System.Collections.Generic.List<MemberExpression>();
            var current = expression.Body;
            while (current is UnaryExpression && current.NodeType == ExpressionType.Convert)
            {
                current = ((UnaryExpression)current).Operand;
            }

            while (current is MemberExpression)
            {
                members.Insert(0, (MemberExpression)current);
                current = ((MemberExpression)current).Expression;
            }

            this.RootNode = new DependencyNode(current, null, null, this.OnChanged);
            var node = this.RootNode;
            foreach (var member in members)
            {
                var child = new DependencyNode(member, node, member.Member, this.OnChanged);
                node.ChildNode = child;
                node = child;
            }

            this.LeafNode = node;
            this.RootNode.Refresh(false);
        }

        /// <summary>Gets the expression the chain was built from.</summary>
        public Expression<Func<T>> NodeExpression { get; private set; }

        /// <summary>Gets the start of the chain.</summary>
        public DependencyNode RootNode { get; private set; }

        /// <summary>Gets the end of the chain (the member the expression reads).</summary>
        public DependencyNode LeafNode { get; private set; }

        /// <summary>Gets whether an object along the chain is null, so the end cannot be reached.</summary>
        public bool IsChainBroken
        {
            get { return this.LeafNode.IsBroken; }
        }

        /// <summary>Gets the end value of the chain (default when the chain is broken).</summary>
        public T LeafValue
        {
            get { return this.IsChainBroken || this.LeafNode.NodeValue == null ? default(T) : (T)this.LeafNode.NodeValue; }
        }

        /// <summary>
        /// Occurs when a member along the chain changes.
        /// </summary>
        public event EventHandler DependencyChanged
        {
            add
            {
                var first = this.m_dependencyChanged == null;
                this.m_dependencyChanged += value;
                if (first)
                {
                    this.RootNode.Refresh(true);
                }
            }
            remove
            {
                this.m_dependencyChanged -= value;
                if (this.m_dependencyChanged == null)
                {
                    this.RootNode.Observe(false);
                }
            }
        }

        /// <summary>
        /// Writes a value to the end of the chain. Does nothing if the chain is broken.
        /// </summary>
        public void SetLeafValue(T value)
        {
            if (this.IsChainBroken)
            {
                return;
            }

            var member = this.LeafNode.ParentMember;
            var owner = this.LeafNode.ParentNode.NodeValue;
            var field = member as FieldInfo;
            if (field != null)
            {
                field.SetValue(owner, value);
            }
            else
            {
                ((PropertyInfo)member).SetValue(owner, value, null);
            }

            this.RootNode.Refresh(this.m_dependencyChanged != null);
        }

        /// <summary>
        /// Stops watching the chain.
        /// </summary>
        public void Dispose()
        {
            this.m_dependencyChanged = null;
            this.RootNode.Observe(false);
        }

        private void OnChanged()
        {
            var handler = this.m_dependencyChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }


    /// <summary>
    /// Creates dependency chains from lambda expressions.
    /// </summary>
    public static class DependencyBuilder
    {
        /// <summary>
        /// Creates the dependency chain of <paramref name="expression"/>, e.g. () => a.B.C.
        /// </summary>
        public static DependencyNode<T> CreateDependency<T>(Expression<Func<T>> expression)
        {
            return new DependencyNode<T>(expression);
        }
    }
}
