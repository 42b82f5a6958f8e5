/*
 * Design code options with the ICC settings nested under Icc. Both levels raise change
 * notifications and persist through IDataXMLValues.
 */
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IDesignCodeOptionsIcc : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        bool IsSeismicDesign { get; set; }
    }

    public interface IDesignCodeOptions : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        IDesignCodeOptionsIcc Icc { get; }
    }
}
