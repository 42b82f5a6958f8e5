using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a torsional stiffness (moment per rotation); base unit newton metre per radian.
    /// </summary>
    [Serializable]
    public class TorsionalStiffness : MeasurementBase<TorsionalStiffness, MeasurementUnit<TorsionalStiffness>>
    {
        public static readonly MeasurementUnit<TorsionalStiffness> kNm_rad = new MeasurementUnit<TorsionalStiffness>("Kilonewton meter per radian", "kNm/rad", 1000, 1);
        public static readonly MeasurementUnit<TorsionalStiffness> Nm_rad = new MeasurementUnit<TorsionalStiffness>("Newton meter per radian", "Nm/rad", 1, 1);

        public TorsionalStiffness()
        {
        }

        public TorsionalStiffness(double value, MeasurementUnit<TorsionalStiffness> unit)
            : base(value, unit)
        {
        }
    }
}
