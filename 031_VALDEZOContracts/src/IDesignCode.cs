/*
 * One design code: its EDesignCode ID, an enabled flag, name, country code, its concretes, a
 * default concrete name, and main linear and point-load measurement units.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IDesignCode
    {
        EDesignCode ID { get; }
        bool Enabled { get; }
        string Name { get; }
        int CountryCode { get;}
        IReadOnlyConcreteCollection Concretes { get; }
        MeasurementUnit<Linear> MainLinearUnit { get; }
        MeasurementUnit<Pointload> MainPointloadUnit { get; }
        string DefaultConcrete { get; }
    }
}
