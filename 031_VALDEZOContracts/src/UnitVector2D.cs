using System;
using SellaVia.Math;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// A direction in the plane of length 1; Angle is its angle to the x axis in degrees.
    /// </summary>
    [Serializable]
    public class UnitVector2D : Vector2D
    {
        /// <summary>
        /// The direction of (x, y), scaled to length 1.
        /// </summary>
        public UnitVector2D(double x, double y)
            : base(x / System.Math.Sqrt(x * x + y * y), y / System.Math.Sqrt(x * x + y * y))
        {
        }

        /// <summary>
        /// Angle to the x axis in degrees, from -180 to 180.
        /// </summary>
        public double Angle
        {
            get { return System.Math.Atan2(Y, X) * 180.0 / System.Math.PI; }
        }
    }
}
