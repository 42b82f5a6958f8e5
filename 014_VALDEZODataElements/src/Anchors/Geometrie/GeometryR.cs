/*
 * Anchor geometry variant that adds a shaft diameter and AnchorHeightLwc to the inherited height
 * and profile data.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Anchors.Geometrie
{
    public class GeometryR : AbstractGeometry, IAnchorGeometryR
    {
        public GeometryR()
        {

        }



        public Linear ShaftDiameter { get; set; }

        public Linear AnchorHeightLwc { get; set; }
    }
}
