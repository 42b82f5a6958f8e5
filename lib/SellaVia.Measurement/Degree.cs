/*
 * Declares the two angle units; each unit's last two numbers give base radians per unit, so one
 * degree is π/180 rad and one radian is 1/1 rad.
 */
using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Measurement of an angle; base unit radian.
    /// </summary>
    [Serializable]
    public class Degree : MeasurementBase<Degree, MeasurementUnit<Degree>>
    {
        public static readonly MeasurementUnit<Degree> DEG = new MeasurementUnit<Degree>("Degree", "°", Math.PI, 180);
        public static readonly MeasurementUnit<Degree> RAD = new MeasurementUnit<Degree>("Radian", "rad", 1, 1);

        public Degree()
        {
        }

        public Degree(double value, MeasurementUnit<Degree> unit)
            : base(value, unit)
        {
        }
    }
}
