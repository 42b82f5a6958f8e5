/*
 * Anchor geometry variant that adds a shaft depth and a width to the inherited head, shaft and
 * profile data.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Anchors.Geometrie
{
    public class GeometryI : AbstractGeometry, IAnchorGeometryI
    {
        public GeometryI()
        {

        }



        public Linear ShaftDepth { get; set; }

        public Linear Width { get; set; }
    }
}
