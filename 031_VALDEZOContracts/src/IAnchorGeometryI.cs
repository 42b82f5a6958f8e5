namespace VALDEZO.Contracts
{
    public interface IAnchorGeometryI : IAnchorGeometry
    {
        SellaVia.Measurement.Linear ShaftDepth { get; }
        SellaVia.Measurement.Linear Width { get; }
    }
}
