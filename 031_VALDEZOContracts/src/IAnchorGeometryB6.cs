/*
 * The B6 anchor geometry adds a shaft diameter and a head junction height.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorGeometryB6 : IAnchorGeometry
    {
        SellaVia.Measurement.Linear ShaftDiameter { get; }
        SellaVia.Measurement.Linear HeadJunctionHeight { get; }
    }
}
