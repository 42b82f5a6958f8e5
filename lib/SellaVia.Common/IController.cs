namespace SellaVia.Common
{
    /// <summary>
    /// Connects a model with the views attached to it.
    /// </summary>
    public interface IController
    {
        IModel Model { get; set; }
        /// <summary>
        /// While false, changes are not passed on to the views.
        /// </summary>
        bool Enabled { get; set; }
        void Refresh();
        void Attach(IView view);
        void Detach(IView view);
    }
}
