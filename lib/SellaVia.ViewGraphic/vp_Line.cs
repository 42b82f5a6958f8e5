/*
 * Open two-point chain; its bounds, drawing and DXF output come from vp_PointShape.
 */
namespace SellaVia.ViewGraphic
{
    /// <summary>Straight line between two model points.</summary>
    public class vp_Line : vp_PointShape
    {
        public vp_Line()
        {
        }

        protected override bool Closed => false;

        public void SetValue(vp_Point start, vp_Point end)
        {
            // Clearing first keeps exactly two points however often this is called.
            m_points.Clear();
            m_points.Add(start);
            m_points.Add(end);
        }
    }
}
