using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IMeasurementProperty<MeasurementType> : IMeasurementProperty
        where MeasurementType : MeasurementBase, new()
    {
        /// <summary>
        /// Reads and writes the value expressed in the given unit, alongside ValueSI from the base
        /// interface.
        /// </summary>
        double this[MeasurementUnit<MeasurementType> unit] { get; set; }
        string ToString(MeasurementUnit<MeasurementType> unit);
        string ToString(MeasurementUnit<MeasurementType> unit, bool isUnitVisible);
        string ToString(MeasurementUnit<MeasurementType> unit, string format, bool isUnitVisible);
    }
}
