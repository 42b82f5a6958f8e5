namespace FentaVan.Bindings.Nodes
{
    using System;
    using Hardcodet.Util.Dependencies;

    using FentaVan.Extensions;



    /// <summary>
    /// Implementation of <see cref="IBindingNode" /> that operates with 
    /// <see cref="LambdaBinding" />.
    /// Note that we can only get the actual <see cref="BindingMode" /> if mode is 
    /// already <see cref="BindingMode" />.<see cref="BindingMode.Actived" />.
    /// </summary>
    internal class LambdaBindingNode : IBindingNode
    {

        #region fields

        /// <summary>
        /// The instance of <see cref="LambdaBinding" />, which is wrapped into 
        /// <see cref="IBindingNode" />.
        /// </summary>
        private readonly LambdaBinding m_binding;

        #endregion fields


        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="LambdaBindingNode" /> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        public LambdaBindingNode(LambdaBinding binding)
        {
            // The node owns the binding from here on and disposes it together with itself.
            this.m_binding = GuardExtensions.ThrowIfNull(() => binding);
        }


        #endregion .ctor

        #region public properties
        /// <summary>
        /// This always reports Actived. The wrapped binding is live from construction until
        /// Dispose, and there is no setter to change that.
        /// </summary>
        public BindingMode Mode
        {
            get { return BindingMode.Actived; }
        }

        #endregion public properties

        #region IDisposable Members
        /// <summary>
        /// This guards Dispose, so a second call does nothing and the binding is disposed only
        /// once.
        /// </summary>
        private bool disposedValue = false; // Dient zur Erkennung überflüssiger Aufrufe

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this.m_binding.Dispose();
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
        /// This always throws, so callers working through IBindingNode cannot count on every node
        /// supporting manual updates.
        /// </summary>
        public void ForceTargetUpdate()
        {
            throw new NotSupportedException();
        }

        #endregion IBindingNode Members
    }
}
