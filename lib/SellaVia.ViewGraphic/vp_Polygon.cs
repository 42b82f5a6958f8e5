namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Closed outline built point by point; Bezier segments are stored as their sample points.
    /// </summary>
    public class vp_Polygon : vp_PointShape
    {
        public vp_Polygon()
        {
        }

        protected override bool Closed => true;

        public vp_Point LastPoint => m_points[m_points.Count - 1];

        public void NewPoint(double x, double y)
        {
            m_points.Add(new vp_Point(x, y));
        }

        /// <summary>Adds the point dx, dy away from LastPoint.</summary>
        public void NewPointDelta(double dx, double dy)
        {
            vp_Point last = LastPoint;
            m_points.Add(new vp_Point(last.X + dx, last.Y + dy));
        }

        /// <summary>
        /// Adds a cubic Bezier from LastPoint through the control points to endPoint as steps
        /// points (at t = 1/steps ... 1), the last of them endPoint.
        /// </summary>
        public void CreateBezierSegment(vp_Point control1, vp_Point control2, vp_Point endPoint, int steps)
        {
            vp_Point start = LastPoint;
            for (int i = 1; i <= steps; i++)
            {
                double t = (double)i / steps, u = 1 - t;
                double a = u * u * u, b = 3 * u * u * t, c = 3 * u * t * t, d = t * t * t;
                m_points.Add(new vp_Point(a * start.X + b * control1.X + c * control2.X + d * endPoint.X,
                                          a * start.Y + b * control1.Y + c * control2.Y + d * endPoint.Y));
            }
        }
    }
}
