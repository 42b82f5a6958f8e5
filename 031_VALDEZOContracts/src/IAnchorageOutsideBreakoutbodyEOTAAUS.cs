/*
 * Anchorage values for EOTAAUS: Lsyt_lap, four k factors, cd, and two lengths named after
 * expressions.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorageOutsideBreakoutbodyEOTAAUS
    {
        SellaVia.Measurement.Linear Lsyt_lap { get; }
        double k1 { get; }
        double k2 { get; }
        double k3 { get; }
        double k7 { get; }
        SellaVia.Measurement.Linear fsyk1db0058 { get; }
        SellaVia.Measurement.Linear k705k1k3fsydb_Div_k2Sqrtfc { get; }
        SellaVia.Measurement.Linear cd { get; }
    }
}
