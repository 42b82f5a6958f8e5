using System;
using System.Numerics;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
    /// <summary>
    /// Plane vector geometry for the rounded corners of the rail sections; angles in degrees.
    /// </summary>
    internal static class VectorGeo
    {
        /// <summary>
        /// The angle between the two vectors, 0 to 180 degrees, e.g. 90 for (1, 0) and (0, 1).
        /// </summary>
        public static double GetAngleBetweenTwoVectors(Vector2 v1, Vector2 v2)
        {
            double cos = Vector2.Dot(v1, v2) / (v1.Length() * v2.Length());
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos))) * 180.0 / Math.PI;
        }

        /// <summary>
        /// The direction halving the angle between the two vectors, e.g. (1, 1) for (1, 0) and
        /// (0, 1); null for a zero-length vector or opposite vectors, which have no bisector.
        /// </summary>
        public static Vector2? BisectorsOfAnAngle(Vector2 v1, Vector2 v2)
        {
            if (v1 == Vector2.Zero || v2 == Vector2.Zero) return null;

            var bisector = Vector2.Normalize(v1) + Vector2.Normalize(v2);
            if (bisector.LengthSquared() < 1e-12f) return null;

            return bisector;
        }

        /// <summary>
        /// True when the point lies right of the line running from lineStart to lineEnd (y up),
        /// e.g. (1, -1) for the line from (0, 0) to (1, 0).
        /// </summary>
        public static bool IsPointOnRightSide(Vector2 point, Vector2 lineStart, Vector2 lineEnd)
        {
            var line = lineEnd - lineStart;
            var toPoint = point - lineStart;
            return line.X * toPoint.Y - line.Y * toPoint.X < 0;
        }
    }
}
