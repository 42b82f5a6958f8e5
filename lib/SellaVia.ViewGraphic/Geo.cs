using System;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Plane geometry on model points.
    /// </summary>
    public static class Geo
    {
        private const double Epsilon = 1e-9;

        /// <summary>
        /// Crossing of line a1-a2 with line b1-b2, or null when they are parallel. With limitA
        /// (limitB) the crossing must lie on the segment a1-a2 (b1-b2), ends included.
        /// </summary>
        public static vp_Point CutLines(vp_Point a1, vp_Point a2, vp_Point b1, vp_Point b2, bool limitA, bool limitB)
        {
            double ax = a2.X - a1.X, ay = a2.Y - a1.Y;
            double bx = b2.X - b1.X, by = b2.Y - b1.Y;
            double d = ax * by - ay * bx;
            if (Math.Abs(d) < Epsilon)
                return null;
            double cx = b1.X - a1.X, cy = b1.Y - a1.Y;
            double t = (cx * by - cy * bx) / d;
            double u = (cx * ay - cy * ax) / d;
            if (limitA && (t < -Epsilon || t > 1 + Epsilon))
                return null;
            if (limitB && (u < -Epsilon || u > 1 + Epsilon))
                return null;
            return new vp_Point(a1.X + t * ax, a1.Y + t * ay);
        }

        public static double Distance(vp_Point p1, vp_Point p2)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
