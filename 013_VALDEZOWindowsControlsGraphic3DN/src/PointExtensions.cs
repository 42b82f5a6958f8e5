namespace VALDEZO.Windows.Controls.Graphic3D.New
{
    /// <summary>
    /// Eyeshot gives the mouse position as a WPF point, while picking and screen conversion take a
    /// pixel point.
    /// </summary>
    internal static class PointExtensions
    {
        /// <summary>
        /// Truncates to the pixel that holds the point, e.g. (10.7, 4.2) gives (10, 4).
        /// </summary>
        public static System.Drawing.Point ConvertPoint(this System.Windows.Point point)
        {
            return new System.Drawing.Point((int)point.X, (int)point.Y);
        }
    }
}
