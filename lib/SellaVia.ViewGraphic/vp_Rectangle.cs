namespace SellaVia.ViewGraphic
{
    /// <summary>Axis-parallel rectangle; its reference point is the first corner given.</summary>
    public class vp_Rectangle : vp_PointShape
    {
        public vp_Rectangle()
        {
        }

        protected override bool Closed => true;

        /// <summary>Rectangle between the opposite corners x1, y1 and x2, y2.</summary>
        public void SetValue(double x1, double y1, double x2, double y2)
        {
            m_points.Clear();
            m_points.Add(new vp_Point(x1, y1));
            m_points.Add(new vp_Point(x2, y1));
            m_points.Add(new vp_Point(x2, y2));
            m_points.Add(new vp_Point(x1, y2));
        }

        /// <summary>Rectangle from the corner x, y with width and height.</summary>
        public void SetValueC(double x, double y, double width, double height)
        {
            SetValue(x, y, x + width, y + height);
        }
    }
}
