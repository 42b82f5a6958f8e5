using System;
using System.Numerics;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
    internal static class Vector2Extensions
    {
        /// <summary>
        /// The vector rotated counter-clockwise by the angle in degrees about the center.
        /// </summary>
        public static Vector2 RotateAt(this Vector2 vector, double angle, Vector2 center)
        {
            double rad = angle * Math.PI / 180.0;
            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);
            var d = vector - center;
            return new Vector2((float)(d.X * cos - d.Y * sin), (float)(d.X * sin + d.Y * cos)) + center;
        }
    }
}
