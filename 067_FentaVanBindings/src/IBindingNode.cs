namespace FentaVan.Bindings
{
    using System;



    /// <summary>
    /// Represents a node that holds bindings. Not all types of bindings in the framework 
    /// comes as one instance. The <see cref="IBindingNode"/> provides a unified monitoring 
    /// and behavior control of all bindings.
    /// </summary>
    public interface IBindingNode : IDisposable
    {

        #region public methods

        /// <summary>
        /// Forces the update of the target of the binding.
        /// </summary>
        void ForceTargetUpdate();


        /// <summary>
        /// Gets the actual <see cref="BindingMode"/> of the node.
        /// The mode determins the actual behavior of the node.
        /// </summary>
        BindingMode Mode { get; }


        #endregion public methods

    }
}
