/*
 * Loading classification: intended use, loading kind, performance category, an annular gap switch
 * and how loads act on anchors. Each is settable, raises change notifications and persists through
 * IDataXMLValues.
 */
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ILoading : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        Enum.EIntendedUse IntendedUse { get; set; }
        ELoading Loading { get; set; }
        EPerformanceCategory PerformanceCategory { get; set; }
        bool ImpactOfAnnularGap { get; set; }
        ELoadsOnAnchors LoadsOnAnchors { get; set; }
    }
}
