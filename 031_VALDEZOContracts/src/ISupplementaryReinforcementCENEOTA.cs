/*
 * Adds EOTA results to the CEN supplementary reinforcement contract, including a nested lap splice
 * result and several double factors.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface ISupplementaryReinforcementCENEOTA : ISupplementaryReinforcementCEN
    {
        double alpha1 { get; }
        double alpha2 { get; }
        Pointload maxVEd { get; }
        double Beta_re { get; }
        Linear s_re { get; }
        /// <summary>
        /// LapSplice is a nested result object, so callers read its values through that object.
        /// </summary>
        IAnchorageOutsideBreakoutbodyCENEOTA LapSplice { get; }
        Pointload N0Rk_re { get; }
        Pointload N0Rd_a { get; }
        /// <summary>
        /// The Alpha_ factors are doubles named after Pointload results in this contract and its
        /// base.
        /// </summary>
        double Alpha_eq_NRk_re { get; }
        double Alpha_eq_NRd_a { get; }
        double Alpha_gap { get; }
    }
}
