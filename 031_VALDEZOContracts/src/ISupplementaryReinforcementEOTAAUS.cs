/*
 * Declares the read-only EOTAAUS results of a supplementary reinforcement proof: an integer count,
 * Linear sums, double factors, Pointload sums and a nested lap splice result.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface ISupplementaryReinforcementEOTAAUS : ISupplementaryReinforcement
    {
        /// <summary>
        /// n_re is the only integer here; every other member is a measured value or a double.
        /// </summary>
        int n_re { get; }
        Linear s_re { get; }
        double Beta_re { get; }
        double Phi_re { get; }
        double k1 { get; }
        double k2 { get; }
        double k3 { get; }
        Linear Sum_Lst { get; }
        Linear Lsyt { get; }
        Pointload Nre { get; }
        Pointload Phi_re_Sum_Nstj { get; }
        Pointload Sum_Nstj { get; }
        /// <summary>
        /// This LapSplice has the type IAnchorageOutsideBreakoutbodyEOTAAUS, not the CENEOTA type,
        /// so no shared LapSplice member links the two.
        /// </summary>
        IAnchorageOutsideBreakoutbodyEOTAAUS LapSplice { get; }
        Linear cd { get; }
    }
}
