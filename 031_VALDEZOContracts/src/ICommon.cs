/*
 * Shared settings: design code, bracket type, inspection interval, remark, count and loading, with
 * change notification, XML values and a typed Equals overload.
 */
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ICommon : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        EDesignCode DesignCode { get; set; }

        EFixture BracketType { get; set; }

        EInspectionInterval InspectionInterval { get; set; }

        string Remark { get; set; }

        int Count { get; set; }

        ILoading Loading { get; set; }

        bool Equals(ICommon obj);
    }
}
