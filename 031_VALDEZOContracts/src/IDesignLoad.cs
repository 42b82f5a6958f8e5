/*
 * One design load entry: two Linear values, s and x, and four Pointload values. Each is a get-only
 * IMeasurementProperty, so callers change the value through the property object rather than
 * replacing it. ILoads keeps lists of these, and IFactoryService.createDesignLoad makes them.
 */
using SellaVia.Data;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{

    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public interface IDesignLoad : System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IDataXMLValues
    {
        IMeasurementProperty<Linear> s { get; }
        IMeasurementProperty<Linear> x { get; }
        IMeasurementProperty<Pointload> Nd { get; }
        IMeasurementProperty<Pointload> Nxd { get;}
        IMeasurementProperty<Pointload> Vd { get; }
        IMeasurementProperty<Pointload> Delta_N { get; }
    }
}
