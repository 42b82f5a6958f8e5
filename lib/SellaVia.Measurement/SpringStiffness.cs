/*
 * Stiffness measurement whose units scale to newtons per metre.
 */
using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a spring stiffness (force per displacement); base unit newton per metre.
    /// </summary>
    [Serializable]
    public class SpringStiffness : MeasurementBase<SpringStiffness, MeasurementUnit<SpringStiffness>>
    {
        /// <summary>
        /// 5 kN/mm is 5 × 1000000 = 5000000 N/m, which is 5000 N/mm.
        /// </summary>
        public static readonly MeasurementUnit<SpringStiffness> kN_mm = new MeasurementUnit<SpringStiffness>("Kilonewton per millimeter", "kN/mm", 1000000, 1);
        public static readonly MeasurementUnit<SpringStiffness> N_mm = new MeasurementUnit<SpringStiffness>("Newton per millimeter", "N/mm", 1000, 1);
        /// <summary>
        /// kN/m and N/mm share the factor 1000, so their values convert one to one, yet as units
        /// they are unequal because Equals compares names.
        /// </summary>
        public static readonly MeasurementUnit<SpringStiffness> kN_m = new MeasurementUnit<SpringStiffness>("Kilonewton per meter", "kN/m", 1000, 1);

        public SpringStiffness()
        {
        }

        public SpringStiffness(double value, MeasurementUnit<SpringStiffness> unit)
            : base(value, unit)
        {
        }
    }
}
