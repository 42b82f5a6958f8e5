namespace FentaVan.Bindings
{
    /// <summary>
    /// Modes the binding can be in.
    /// </summary>
    public enum BindingMode : int
    {
        /// <summary>
        /// The binding is active, that is the updates are  complete. 
        /// When the <see cref="IBindingNode" />.<see cref="IBindingNode.ForceTargetUpdate()"/> 
        /// is called it won't do more, since the update happens already.
        /// </summary>
        Actived,


        /// <summary>
        /// The binding is deactivated, that is no updates happen what so ever, 
        /// does not matter whever or not the IBindingNode.ForceTargetUpdate() 
        /// methode is called.
        /// Deactivation can happen at any time, it's up to the developer if 
        /// the deactivation is done frequently ore not.
        /// </summary>
        Deactivated,


        /// <summary>
        /// The binding is manually controlled, that is does not dosen't do automatically update,  
        /// but calling <see cref="IBindingNode" />.<see cref="IBindingNode.ForceTargetUpdate()"/> 
        /// will trigger an update.
        /// </summary>
        Manual,


        /// <summary>
        /// Like <see cref="Manual"/>: the target is written only when 
        /// <see cref="IBindingNode" />.<see cref="IBindingNode.ForceTargetUpdate()"/> is called.
        /// </summary>
        OnTargetUpdated,


        /// <summary>
        /// The target is written once when the node enters this mode, and afterwards only by
        /// <see cref="IBindingNode" />.<see cref="IBindingNode.ForceTargetUpdate()"/>.
        /// </summary>
        OneTime
    }
}
