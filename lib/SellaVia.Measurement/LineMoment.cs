using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a moment per length; base unit newton metre per metre.
    /// </summary>
    [Serializable]
    public class LineMoment : MeasurementBase<LineMoment, MeasurementUnit<LineMoment>>
    {
        public static readonly MeasurementUnit<LineMoment> kNm_m = new MeasurementUnit<LineMoment>("Kilonewton meter per meter", "kNm/m", 1000, 1);
        public static readonly MeasurementUnit<LineMoment> Nm_m = new MeasurementUnit<LineMoment>("Newton meter per meter", "Nm/m", 1, 1);

        public LineMoment()
        {
        }

        public LineMoment(double value, MeasurementUnit<LineMoment> unit)
            : base(value, unit)
        {
        }
    }
}
