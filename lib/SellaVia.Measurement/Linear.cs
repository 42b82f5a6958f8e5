/*
 * Declares the length units against the metre base and adds mm and m shortcuts that read and write
 * through the unit indexer. The last two numbers of each unit give metres per unit as a ratio,
 * e.g. 254/10000 = 0.0254 m per inch.
 */
using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a length; base unit metre.
    /// </summary>
    [Serializable]
    public class Linear : MeasurementBase<Linear, MeasurementUnit<Linear>>
    {
        /// <summary>
        /// Declared first, so ToString() without a unit formats in mm; moving this line changes
        /// that default.
        /// </summary>
        public static readonly MeasurementUnit<Linear> mm = new MeasurementUnit<Linear>("Millimeter", "mm", 1, 1000);
        public static readonly MeasurementUnit<Linear> cm = new MeasurementUnit<Linear>("Centimeter", "cm", 1, 100);
        /// <summary>
        /// When parsing, the longest matching symbol is tried first, so "5 mm" is read as
        /// millimetres and not as metres with a stray m.
        /// </summary>
        public static readonly MeasurementUnit<Linear> m = new MeasurementUnit<Linear>("Meter", "m", 1, 1);
        public static readonly MeasurementUnit<Linear> Inch = new MeasurementUnit<Linear>("Inch", "in.", 254, 10000);
        public static readonly MeasurementUnit<Linear> km = new MeasurementUnit<Linear>("Kilometer", "km", 1000, 1);
        public static readonly MeasurementUnit<Linear> um = new MeasurementUnit<Linear>("Micrometer", "µm", 1, 1000000);
        public static readonly MeasurementUnit<Linear> nm = new MeasurementUnit<Linear>("Nanometer", "nm", 1, 1000000000);
        public static readonly MeasurementUnit<Linear> yard = new MeasurementUnit<Linear>("Yard", "yard", 9144, 10000);
        public static readonly MeasurementUnit<Linear> mi = new MeasurementUnit<Linear>("Mile", "mi", 1609344, 1000);

        public Linear()
        {
        }

        public Linear(double value, MeasurementUnit<Linear> unit)
            : base(value, unit)
        {
        }

        /// <summary>The value in mm.</summary>
        public double Value_mm
        {
            get { return this[mm]; }
            set { this[mm] = value; }
        }

        /// <summary>The value in m.</summary>
        public double Value_m
        {
            get { return this[m]; }
            set { this[m] = value; }
        }
    }
}
