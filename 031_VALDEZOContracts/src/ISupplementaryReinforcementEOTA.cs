/*
 * Declares the read-only EOTA results of a supplementary reinforcement proof: Surface and Linear
 * values, integer counts, Pointload resistances, Beta ratios, a Distributedload value and a
 * factor.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Members such as As, dsL and fyk repeat members of ISupplementaryReinforcementCEN. The two
    /// interfaces are siblings, so code cannot treat one as the other.
    /// </summary>
    public interface ISupplementaryReinforcementEOTA : ISupplementaryReinforcement
    {
        Surface As { get; }
        Linear dsL { get; }
        Linear d { get; }
        Linear z { get; }
        Linear cc { get; }
        Pointload VRk_c_re_max { get; }
        Pointload NRd_re { get; }
        Pointload NRk_a { get; }
        Pointload NRk_re { get; }
        Pointload NRd_a { get; }
        Pointload VRk_re { get; }
        Pointload VRd_re { get; }
        Linear es { get; }
        Linear aMax { get; }
        Linear eMax { get; }
        int n { get; }
        int neff { get; }
        /// <summary>
        /// BetaV and the other Beta members here are doubles separate from the inherited Beta.
        /// </summary>
        double BetaV { get; }
        double BetaV_a { get; }
        double BetaN_BetaV { get; }
        double BetaV_re { get; }
        double BetaN_BetaV_a { get; }
        Distributedload fyk { get; }
        double GammaMs_re { get; }
    }
}
