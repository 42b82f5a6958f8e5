/*
 * Holds the anchorage values for reinforcement outside the breakout body in the AUS variant. The
 * four length objects are created once and filled in place by the calculation, while the k factors
 * are plain settable numbers.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class AnchorageOutsideBreakoutbodyEOTAAUS : IAnchorageOutsideBreakoutbodyEOTAAUS
    {

        public Linear Lsyt_lap { get; } = Linear.Create();
        public Linear fsyk1db0058 { get; } = Linear.Create();
        public Linear k705k1k3fsydb_Div_k2Sqrtfc { get; } = Linear.Create();
        public Linear cd { get; } = Linear.Create();

        public double k1 { get; set; }
        public double k2 { get; set; }
        public double k3 { get; set; }
        public double k7 { get; set; }
    }
}
