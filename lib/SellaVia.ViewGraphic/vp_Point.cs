namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Point in model coordinates (x to the right, y upwards). Immutable, so parts can share points.
    /// </summary>
    public class vp_Point
    {
        public vp_Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }
}
