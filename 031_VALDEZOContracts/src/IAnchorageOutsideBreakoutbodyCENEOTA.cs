/*
 * Anchorage values for CEN/EOTA: SigmaSd, the lengths lb_rqd, l0_min and l0, and three alpha
 * factors.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorageOutsideBreakoutbodyCENEOTA
    {
        SellaVia.Measurement.Distributedload SigmaSd { get; }
        SellaVia.Measurement.Linear lb_rqd { get; }
        SellaVia.Measurement.Linear l0_min { get; }
        SellaVia.Measurement.Linear l0 { get; }
        double alpha1 { get; }
        double alpha2 { get; }
        double alpha6 { get; }
    }
}
