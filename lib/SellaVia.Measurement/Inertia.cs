using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a second moment of area; base unit metre to the fourth power.
    /// </summary>
    [Serializable]
    public class Inertia : MeasurementBase<Inertia, MeasurementUnit<Inertia>>
    {
        public static readonly MeasurementUnit<Inertia> mm4 = new MeasurementUnit<Inertia>("Millimeter to the fourth power", "mm⁴", 1, 1000000000000);

        public Inertia()
        {
        }

        public Inertia(double value, MeasurementUnit<Inertia> unit)
            : base(value, unit)
        {
        }
    }
}
