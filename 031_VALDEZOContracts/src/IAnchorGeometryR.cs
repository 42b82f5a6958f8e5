/*
 * The R anchor geometry; unlike the others, its two extra measures are settable.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorGeometryR : IAnchorGeometry
    {
        SellaVia.Measurement.Linear ShaftDiameter { get; set; }
        SellaVia.Measurement.Linear AnchorHeightLwc { get; set; }
    }
}
