// Stand-in for Microsoft.Xaml.Behaviors (Microsoft.Xaml.Behaviors.Wpf, not served here): Behavior,
// Behavior<T>, BehaviorCollection and Interaction.GetBehaviors, as the behaviors of 013 and 020 use
// them (AssociatedObject, OnAttached/OnDetaching, dependency properties on the behavior).
namespace Microsoft.Xaml.Behaviors
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;

    /// <summary>
    /// A piece of behaviour attached to a <see cref="DependencyObject"/>.
    /// </summary>
    public abstract class Behavior : Freezable
    {
        private readonly Type m_associatedType;
        private DependencyObject m_associatedObject;

        internal Behavior(Type associatedType)
        {
            this.m_associatedType = associatedType;
        }

        /// <summary>Gets the object this behavior is attached to.</summary>
        protected DependencyObject AssociatedObject
        {
            get { return this.m_associatedObject; }
        }

        /// <summary>
        /// Attaches the behavior to <paramref name="dependencyObject"/> and calls <see cref="OnAttached"/>.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, this.m_associatedObject))
            {
                return;
            }

            if (this.m_associatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached to another object.");
            }

            if (dependencyObject != null && !this.m_associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException("The behavior cannot be attached to " + dependencyObject.GetType().Name + ".");
            }

            this.m_associatedObject = dependencyObject;
            this.OnAttached();
        }

        /// <summary>
        /// Calls <see cref="OnDetaching"/> and detaches the behavior.
        /// </summary>
        public void Detach()
        {
            if (this.m_associatedObject == null)
            {
                return;
            }

            this.OnDetaching();
            this.m_associatedObject = null;
        }

        /// <summary>Called after the behavior is attached to its AssociatedObject.</summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>Called when the behavior is being detached, while AssociatedObject is still set.</summary>
        protected virtual void OnDetaching()
        {
        }

        /// <inheritdoc />
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(this.GetType());
        }
    }


    /// <summary>
    /// A behavior attached to a <typeparamref name="T"/>.
    /// </summary>
    public abstract class Behavior<T> : Behavior
        where T : DependencyObject
    {
        /// <summary>Initializes a behavior for <typeparamref name="T"/>.</summary>
        protected Behavior()
            : base(typeof(T))
        {
        }

        /// <summary>Gets the object this behavior is attached to.</summary>
        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }


    /// <summary>
    /// The behaviors of one object: adding attaches a behavior to it, removing detaches it.
    /// </summary>
    public sealed class BehaviorCollection : Collection<Behavior>
    {
        private readonly DependencyObject m_owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.m_owner = owner;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.Attach(this.m_owner);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, Behavior item)
        {
            this[index].Detach();
            base.SetItem(index, item);
            item.Attach(this.m_owner);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (var behavior in this)
            {
                behavior.Detach();
            }

            base.ClearItems();
        }
    }


    /// <summary>
    /// Holds the attached property with an object's behaviors.
    /// </summary>
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// Gets the behaviors of <paramref name="obj"/>, creating the collection on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
        }
    }
}
