/*
 * A design load that also carries six Pointload measurement properties, with change notification
 * and XML data support through IDataXMLValues.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ICharacteristicLoad : IDesignLoad, INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        IMeasurementProperty<Pointload> Nkg { get; }
        IMeasurementProperty<Pointload> Nkq { get; }
        IMeasurementProperty<Pointload> Nxkg { get; }
        IMeasurementProperty<Pointload> Nxkq { get; }       
        IMeasurementProperty<Pointload> Vkg { get; }
        IMeasurementProperty<Pointload> Vkq { get; }
    }
}
