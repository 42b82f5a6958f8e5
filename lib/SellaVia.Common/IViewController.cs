using System.ComponentModel;

namespace SellaVia.Common
{
    /// <summary>
    /// The controller between the model and the views; PropertyChanged passes the model's changes on
    /// ("IModel" when the model is replaced or refreshed).
    /// </summary>
    public interface IViewController : IController, IWorkPlace, INotifyCanUndoRedoChanged, INotifyPositionDialogRequest, INotifyPropertyChanged
    {
    }
}
