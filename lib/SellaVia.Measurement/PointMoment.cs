/*
 * Point moment measurement whose units all scale to newton metres. Each static unit registers
 * itself with MeasurementUnit<PointMoment> as it is created, and the accessors read and write the
 * value through the indexer in kNm or Nm.
 */
using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of a point moment; base unit newton metre.
    /// </summary>
    [Serializable]
    public class PointMoment : MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>
    {
        public static readonly MeasurementUnit<PointMoment> Nmm = new MeasurementUnit<PointMoment>("Newton millimeter", "Nmm", 1, 1000);
        public static readonly MeasurementUnit<PointMoment> Nm = new MeasurementUnit<PointMoment>("Newton meter", "Nm", 1, 1);
        public static readonly MeasurementUnit<PointMoment> kNm = new MeasurementUnit<PointMoment>("Kilonewton meter", "kNm", 1000, 1);
        /// <summary>
        /// An inch is 254/10000 m, so one lbf·in is 4.4482216152605 × 0.0254 ≈ 0.11298 Nm; kip·in
        /// uses a thousandfold force factor.
        /// </summary>
        public static readonly MeasurementUnit<PointMoment> lbfin = new MeasurementUnit<PointMoment>("Pound-force inch", "lbf·in", 4.4482216152605 * 254, 10000);
        public static readonly MeasurementUnit<PointMoment> kipin = new MeasurementUnit<PointMoment>("Kip inch", "kip·in", 4448.2216152605 * 254, 10000);

        /// <summary>
        /// MeasurementUnit&lt;T&gt;.Create builds measurements with Activator.CreateInstance, which
        /// needs this public parameterless constructor.
        /// </summary>
        public PointMoment()
        {
        }

        public PointMoment(double value, MeasurementUnit<PointMoment> unit)
            : base(value, unit)
        {
        }

        /// <summary>The value in kNm.</summary>
        public double Value_kNm
        {
            get { return this[kNm]; }
            set { this[kNm] = value; }
        }

        /// <summary>The value in Nm.</summary>
        public double Value_Nm
        {
            get { return this[Nm]; }
            set { this[Nm] = value; }
        }

        /// <summary>Adds a moment given in kNm.</summary>
        public void Add(double value_kNm)
        {
            // The compound assignment reads the value in kNm and writes the sum back, so a 2 kNm
            // moment after Add(0.5) holds 2.5 kNm.
            this[kNm] += value_kNm;
        }
    }
}
