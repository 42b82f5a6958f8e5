/*
 * Anchor geometry variant that adds a shaft diameter and a head junction height to the inherited
 * measures.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Anchors.Geometrie
{
    public class GeometryB6 : AbstractGeometry, IAnchorGeometryB6
    {
        public GeometryB6()
        {

        }



        public Linear ShaftDiameter { get; set; }

        public Linear HeadJunctionHeight { get; set; }
    }
}
