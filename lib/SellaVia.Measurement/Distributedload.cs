/*
 * Declares the stress units against the pascal base; the last two numbers of each unit give base
 * units per unit as a ratio.
 */
using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a distributed load (stress, pressure); base unit newton per square metre.
    /// </summary>
    [Serializable]
    public class Distributedload : MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>
    {
        /// <summary>
        /// N/mm², MPa and MN/m² share the factor 10⁶, so converting between them keeps the number
        /// and only the symbol differs.
        /// </summary>
        public static readonly MeasurementUnit<Distributedload> N_mm2 = new MeasurementUnit<Distributedload>("Newton per square millimeter", "N/mm²", 1000000, 1);
        public static readonly MeasurementUnit<Distributedload> MPa = new MeasurementUnit<Distributedload>("Megapascal", "MPa", 1000000, 1);
        public static readonly MeasurementUnit<Distributedload> MN_m2 = new MeasurementUnit<Distributedload>("Meganewton per square meter", "MN/m²", 1000000, 1);
        public static readonly MeasurementUnit<Distributedload> kN_mm2 = new MeasurementUnit<Distributedload>("Kilonewton per square millimeter", "kN/mm²", 1000000000, 1);
        public static readonly MeasurementUnit<Distributedload> kN_m2 = new MeasurementUnit<Distributedload>("Kilonewton per square meter", "kN/m²", 1000, 1);
        /// <summary>
        /// One pound-force of 4.4482216152605 N over one square inch of 6.4516·10⁻⁴ m² gives
        /// 4.4482216152605·10⁸ / 64516, about 6894.76 Pa.
        /// </summary>
        public static readonly MeasurementUnit<Distributedload> psi = new MeasurementUnit<Distributedload>("Pound-force per square inch", "psi", 4.4482216152605 * 100000000, 64516);

        public Distributedload()
        {
        }

        public Distributedload(double value, MeasurementUnit<Distributedload> unit)
            : base(value, unit)
        {
        }
    }
}
