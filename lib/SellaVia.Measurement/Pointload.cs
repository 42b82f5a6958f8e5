/*
 * Force measurement whose units scale to newtons. The static units register with
 * MeasurementUnit<Pointload> in declaration order, because static initializers run in textual
 * order.
 */
using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a point load (force); base unit newton.
    /// </summary>
    [Serializable]
    public class Pointload : MeasurementBase<Pointload, MeasurementUnit<Pointload>>
    {
        public static readonly MeasurementUnit<Pointload> N = new MeasurementUnit<Pointload>("Newton", "N", 1, 1);
        public static readonly MeasurementUnit<Pointload> kN = new MeasurementUnit<Pointload>("Kilonewton", "kN", 1000, 1);
        public static readonly MeasurementUnit<Pointload> MN = new MeasurementUnit<Pointload>("Meganewton", "MN", 1000000, 1);
        /// <summary>
        /// Converting 3 kN to lbf goes through the base unit: 3 × 1000 = 3000 N, then 3000 /
        /// 4.4482216152605 ≈ 674.4 lbf.
        /// </summary>
        public static readonly MeasurementUnit<Pointload> lbf = new MeasurementUnit<Pointload>("Pound-force", "lbf", 4.4482216152605, 1);
        public static readonly MeasurementUnit<Pointload> kip = new MeasurementUnit<Pointload>("Kip", "kip", 4448.2216152605, 1);

        /// <summary>
        /// Needed by MeasurementUnit&lt;T&gt;.Create, which instantiates through
        /// Activator.CreateInstance.
        /// </summary>
        public Pointload()
        {
        }

        public Pointload(double value, MeasurementUnit<Pointload> unit)
            : base(value, unit)
        {
        }

        /// <summary>The value in N.</summary>
        public double Value_N
        {
            get { return this[N]; }
            set { this[N] = value; }
        }
    }
}
