/*
 * Holds the values of the anchorage check for reinforcement outside the breakout body under CEN,
 * used as LapSplice of SupplementaryReinforcementCEN. Its lengths are created once and filled in
 * place, and its factors are set directly.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class AnchorageOutsideBreakoutbodyCENEOTA : IAnchorageOutsideBreakoutbodyCENEOTA
    {
        public Distributedload SigmaSd { get; } = Distributedload.Create();
        public Linear lb_rqd { get; } = Linear.Create();
        public Linear l0_min { get; } = Linear.Create();
        public Linear l0 { get; } = Linear.Create();

        public double alpha1 { get; set; }
        public double alpha2 { get; set; }
        public double alpha6 { get; set; }
    }
}
