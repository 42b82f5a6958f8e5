/*
 * Loading input as a whole: load type and input mode, a smooth rotation switch and an additional
 * proof choice. It also holds two IDesignLoad lists, Pointloads and PointloadsRailPair, four
 * double factors, and the nested ILoadCorridor and ISimpleLoad.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ILoads : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {

        ELoadType LoadType { get; set; }
        ELoadInputType LoadInputType { get; set; }
        bool IsSmoothRotation { get; set; }
        EAdditionalLoadProof AdditionalLoadProof { get; set; }

        INotifyPropertyChangedList<IDesignLoad> Pointloads { get; }
        INotifyPropertyChangedList<IDesignLoad> PointloadsRailPair { get; }

        double DeadLoadFactor { get; set; }
        double LiveLoadFactor { get; set; }
        double Gamma_fat { get; set; }
        double Gamma_fire { get; set; }

        ILoadCorridor LoadCorridor { get; }
        ISimpleLoad SimpleLoad { get; }

        /// <summary>
        /// Typed Equals taking ILoads; a call with an object-typed argument binds to object.Equals
        /// instead.
        /// </summary>
        bool Equals(ILoads obj);
    }
}
