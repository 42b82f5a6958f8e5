/*
 * Turns a unit into display text, and turns a raw double plus a unit into rounded, formatted text.
 */
namespace VALDEZO.Contracts
{
    public interface IMeasurementFormatProvider
    {
        string Format(SellaVia.Measurement.MeasurementUnit unit);
        string RoundAndFormat(double value, SellaVia.Measurement.MeasurementUnit unit);
    }
}
