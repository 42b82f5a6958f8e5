using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a volume (also section modulus); base unit cubic metre.
    /// </summary>
    [Serializable]
    public class Volume : MeasurementBase<Volume, MeasurementUnit<Volume>>
    {
        public static readonly MeasurementUnit<Volume> mm3 = new MeasurementUnit<Volume>("Cubic millimeter", "mm³", 1, 1000000000);

        public Volume()
        {
        }

        public Volume(double value, MeasurementUnit<Volume> unit)
            : base(value, unit)
        {
        }
    }
}
