using System;

namespace SellaVia.Math
{
    /// <summary>
    /// A point or direction in the plane, e.g. a bolt's coordinates on a bracket in mm.
    /// </summary>
    [Serializable]
    public class Vector2D
    {
        public Vector2D()
        {
        }

        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// Distance from the origin, √(X²+Y²).
        /// </summary>
        public double Length
        {
            get { return System.Math.Sqrt(X * X + Y * Y); }
        }
    }
}
