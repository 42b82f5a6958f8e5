using System.ComponentModel;
using System.Runtime.Serialization;

namespace SellaVia.Common
{
    /// <summary>
    /// The data a controller shows; its changes reach the views through PropertyChanged. A model
    /// writes its own state for the undo history and deep copies (GetObjectData).
    /// </summary>
    public interface IModel : INotifyPropertyChanged, ISerializable
    {
    }
}
