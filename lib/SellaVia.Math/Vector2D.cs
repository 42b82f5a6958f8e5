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
    }
}
