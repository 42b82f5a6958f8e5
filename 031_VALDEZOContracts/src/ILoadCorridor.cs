/*
 * Load corridor settings: a settable corridor type plus two get-only Linear properties, a maximum
 * load movement and an intermediate step width.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ILoadCorridor : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        ELoadCorridorType LoadCorridorType { get; set; }
        IMeasurementProperty<Linear> maxLoadMovement { get; }
        IMeasurementProperty<Linear> loadMovementIntermediateStepWidth { get; }
    }
}
