using System.ComponentModel;

namespace SellaVia.Data
{
    /// <summary>
    /// The options stored with a position.
    /// </summary>
    public interface IOptions : IDataXMLValues, INotifyPropertyChanged
    {
    }
}
