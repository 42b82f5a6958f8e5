using System.ComponentModel;

namespace SellaVia.Common
{
    /// <summary>
    /// The data a controller shows; its changes reach the views through PropertyChanged.
    /// </summary>
    public interface IModel : INotifyPropertyChanged
    {
    }
}
