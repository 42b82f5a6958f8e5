using System.ComponentModel;

namespace SellaVia.Common
{
    /// <summary>
    /// A view attached to a controller; it receives the model's property changes.
    /// </summary>
    public interface IView
    {
        void ModelPropertyChanged(object sender, PropertyChangedEventArgs e);
    }
}
