/*
 * Area measurement whose units scale to square metres; the static units register in declaration
 * order.
 */
using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of an area; base unit square metre.
    /// </summary>
    [Serializable]
    public class Surface : MeasurementBase<Surface, MeasurementUnit<Surface>>
    {
        public static readonly MeasurementUnit<Surface> mm2 = new MeasurementUnit<Surface>("Square millimeter", "mm²", 1, 1000000);
        /// <summary>
        /// 100 cm² gives 100 / 10000 = 0.01 m², which FromBaseunit of mm2 turns into 10000 mm².
        /// </summary>
        public static readonly MeasurementUnit<Surface> cm2 = new MeasurementUnit<Surface>("Square centimeter", "cm²", 1, 10000);
        public static readonly MeasurementUnit<Surface> m2 = new MeasurementUnit<Surface>("Square meter", "m²", 1, 1);
        /// <summary>
        /// 64516/100000000 is 0.0254², the square of an inch in metres.
        /// </summary>
        public static readonly MeasurementUnit<Surface> in2 = new MeasurementUnit<Surface>("Square inch", "in²", 64516, 100000000);

        public Surface()
        {
        }

        public Surface(double value, MeasurementUnit<Surface> unit)
            : base(value, unit)
        {
        }
    }
}
