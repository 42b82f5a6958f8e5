/*
 * Declares the line-load units against the newton-per-metre base; 1 N/mm is 1000 N/m, so N/mm and
 * kN/m carry the same factor and convert one to one.
 */
using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a line load (force per length); base unit newton per metre.
    /// </summary>
    [Serializable]
    public class Lineload : MeasurementBase<Lineload, MeasurementUnit<Lineload>>
    {
        public static readonly MeasurementUnit<Lineload> kN_m = new MeasurementUnit<Lineload>("Kilonewton per meter", "kN/m", 1000, 1);
        public static readonly MeasurementUnit<Lineload> N_mm = new MeasurementUnit<Lineload>("Newton per millimeter", "N/mm", 1000, 1);
        /// <summary>
        /// When parsing, "kN/mm" is matched before its suffix "N/mm" because longer symbols are
        /// tried first.
        /// </summary>
        public static readonly MeasurementUnit<Lineload> kN_mm = new MeasurementUnit<Lineload>("Kilonewton per millimeter", "kN/mm", 1000000, 1);

        public Lineload()
        {
        }

        public Lineload(double value, MeasurementUnit<Lineload> unit)
            : base(value, unit)
        {
        }
    }
}
