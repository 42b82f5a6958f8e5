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
        /// <summary>
        /// Reads and writes the value in the unit with the given symbol, e.g. hef["mm"].
        /// </summary>
        double this[string unitSymbol] { get; set; }
        double Value(MeasurementUnit<MeasurementType> unit);
        /// <summary>
        /// The value in mm, m, kN, N or kNm; valid only where the measurement type has that unit.
        /// </summary>
        double mm { get; set; }
        double m { get; set; }
        double kN { get; set; }
        double N { get; set; }
        double kNm { get; set; }
        double Value_mm { get; set; }
        double Value_m { get; set; }
        double Value_kN { get; set; }
        string ToString(MeasurementUnit<MeasurementType> unit);
        string ToString(MeasurementUnit<MeasurementType> unit, bool isUnitVisible);
        string ToString(MeasurementUnit<MeasurementType> unit, string format, bool isUnitVisible);
    }
}
