namespace FentaVan.Bindings.Nodes
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    using FentaVan.Bindings;
    using FentaVan.Bindings.Settings;
    using FentaVan.Extensions;
    using FentaVan.Extensions.Reflection;
    using Hardcodet.Util.Dependencies;


    /// <summary>
    /// Implementation of <see cref="IBindingNode" /> that operates with 
    /// <see cref="LambdaBinding{SourceType,TargetType}" />.
    /// Note that we can only get the actual <see cref="BindingMode" /> if mode is 
    /// already <see cref="BindingMode" />.<see cref="BindingMode.Actived" />.
    /// </summary>
    /// <typeparam name="SourceType">The type of the source.</typeparam>
    /// <typeparam name="TargetType">The type of the target.</typeparam>
    public class LambdaBindingNode<SourceType, TargetType> : IBindingNode
    {

        #region fields

        /// <summary>
        /// The instance of <see cref="LambdaBindingDescriptor{SourceType,TargetType}" />, which 
        /// describes this binding.
        /// </summary>
        private readonly LambdaBindingDescriptor<SourceType, TargetType> m_bindingDescriptor;

        /// <summary>
        /// THe actual <see cref="BindingMode" />.
        /// </summary>
        private BindingMode m_mode;

        /// <summary>
        /// The instance of <see cref="LambdaBinding{SourceType,TargetType}" />, which is wrapped into 
        /// <see cref="IBindingNode" />.
        /// </summary>
        private LambdaBinding<SourceType, TargetType> m_binding;

        /// <summary>
        /// The instance of the <see cref="NodeSettings"/>, which holds settings for this node.
        /// </summary>
        private NodeSettings m_settings = new NodeSettings();

        #endregion fields


        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="LambdaBindingNode{SourceType,TargetType}" /> class.
        /// Note that the base binding gets instantly activated.
        /// </summary>
        /// <param name="binding">The binding.</param>
        public LambdaBindingNode(LambdaBinding<SourceType, TargetType> binding)
        {
            // The binding passed in is already live, so the node starts as Actived. The descriptor
            // is extracted so that later reactivation can rebuild the binding.
            this.m_binding = GuardExtensions.ThrowIfNull(() => binding);

            this.m_bindingDescriptor = new LambdaBindingDescriptor<SourceType, TargetType>(binding);

            this.m_mode = BindingMode.Actived;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="LambdaBindingNode{SourceType,TargetType}"/> class.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        public LambdaBindingNode(LambdaBindingDescriptor<SourceType, TargetType> descriptor)
        {
            this.m_bindingDescriptor = GuardExtensions.ThrowIfNull(() => descriptor);

            // No binding exists yet. The first change of Mode to Actived is what creates it.
            this.m_mode = BindingMode.Deactivated;
        }


        #endregion .ctor


        #region public properties


        /// <summary>
        /// Gets or sets the actual <see cref="BindingMode" />.
        /// </summary>
        public BindingMode Mode
        {
            get { return this.m_mode; }
            set
            {
                // Setting the current mode is a no-op, so Actived set twice does not rebuild the
                // binding. A value outside the five members falls through the switch and leaves
                // the mode unchanged.
                if (!Equals(this.m_mode, value))
                {
                    switch (value)
                    {
                        case BindingMode.Actived:
                            this.activate();
                            break;

                        case BindingMode.Deactivated:
                            this.deactivate();
                            break;

                        case BindingMode.Manual:
                            this.manulate();
                            break;

                        case BindingMode.OnTargetUpdated:
                            this.manulate();
                            this.m_mode = BindingMode.OnTargetUpdated;
                            break;

                        case BindingMode.OneTime:
                            this.manulate();
                            this.m_mode = BindingMode.OneTime;
                            this.ForceTargetUpdate();
                            break;
                    }
                }
            }
        }

         /// <summary>
        /// Gets or sets the settings for this node.
        /// </summary>
        public NodeSettings Settings
        {
            get { return this.m_settings; }
            set
            {
                // Null is rejected. The settings object is held by reference, so changes made to
                // it from outside apply to this node at once.
                GuardExtensions.ThrowIfNull(() => value);

                if (!Equals(this.m_settings, value))
                {
                    this.m_settings = value;
                }
            }
        }



        #endregion public properties

        #region IDisposable Members
        private bool disposedValue = false; // Dient zur Erkennung überflüssiger Aufrufe

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    // Dispose deactivates the node. Mode ends as Deactivated, so ForceTargetUpdate
                    // throws afterwards.
                    this.deactivate();
                }

                this.disposedValue = true;
            }
        }


        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }


        #endregion IDisposable Members


        #region IBindingNode Members

        /// <summary>
        /// This works in Actived and Manual mode. It writes once through the descriptor and never
        /// touches m_binding. The source expression is compiled again on every call.
        /// </summary>
        public void ForceTargetUpdate()
        {
            if (this.Mode == BindingMode.Deactivated)
            {
                throw new InvalidOperationException();
            }

            //get source value
            var sourceValue = this.m_bindingDescriptor.Source.Compile().Invoke();


            //create TargetType value

            TargetType targetValue;

            //check dependency
            var targetDependency = DependencyBuilder.CreateDependency<TargetType>(this.m_bindingDescriptor.Target);

            // The source was already evaluated above, so its getters run even when this method
            // returns early.
            if (targetDependency.IsChainBroken)
            {
                // The default for SkipUpdateOnChainBroken is true, so unless the settings change,
                // a broken chain leaves the target untouched.
                if (this.Settings.SkipUpdateOnChainBroken)
                {
                    return;
                }
                //use default value instead
                targetValue = this.m_bindingDescriptor.DefaultValue;
            }
            else if (this.m_bindingDescriptor.ForwardConverter != null)
            {
                targetValue = this.m_bindingDescriptor.ForwardConverter.Invoke(sourceValue);
            }
            else
            {
                // Without a converter the value is unboxed through object, so the runtime type has
                // to match exactly. For example, an int source with a long target throws
                // InvalidCastException, and a null source with a value-type target throws
                // NullReferenceException.
                targetValue = (TargetType)(object)sourceValue;
            }




            // The value is written to the leaf member on its parent object. The flags include
            // non-public instance members as well as public ones.
            var parentValue = targetDependency.LeafNode.ParentNode.NodeValue;
            targetDependency.LeafNode.ParentMember.SetValue(parentValue, targetValue, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);


        }


        #endregion IBindingNode Members

        #region private methods



        private void activate()
        {
            // m_binding is always null when this runs. The Mode setter only calls it on a change,
            // and the other two modes clear the binding.
            this.m_binding = this.m_bindingDescriptor.CreateBinding();
            this.m_mode = BindingMode.Actived;
        }


        private void deactivate()
        {
            // The null check lets this run from any state, including from Dispose after the node
            // was already deactivated or set to manual.
            if (this.m_binding != null)
            {
                this.m_binding.Dispose();
                this.m_binding = null;
            }
            this.m_mode = BindingMode.Deactivated;
        }


        private void manulate()
        {
            // This reuses deactivate to drop the live binding, then overwrites the Deactivated
            // mode that deactivate leaves behind.
            this.deactivate();
            this.m_mode = BindingMode.Manual;
        }


        #endregion private methods
    }
}
