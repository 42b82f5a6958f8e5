namespace SellaVia.Math.Conversion
{
    /// <summary>
    /// Angle constants in radians.
    /// </summary>
    public static class MathHelper
    {
        /// <summary>π/2 (90°).</summary>
        public const double HalfPI = System.Math.PI / 2.0;

        /// <summary>3π/2 (270°).</summary>
        public const double ThreeHalvesOfPI = 3.0 * System.Math.PI / 2.0;
    }
}
