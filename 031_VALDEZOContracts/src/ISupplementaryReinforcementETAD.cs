/*
 * Declares the read-only ETAD results of a supplementary reinforcement proof: Surface and Linear
 * values, a family of VRk_c Pointload values, integer counts, Beta ratios, a Distributedload value
 * and a factor.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// This interface derives straight from ISupplementaryReinforcement, so its As, dsL and fyk are
    /// not the CEN or EOTA members of the same names.
    /// </summary>
    public interface ISupplementaryReinforcementETAD : ISupplementaryReinforcement
    {
        Surface As { get; }
        Linear dsL { get; }
        Linear d { get; }
        Linear z { get; }
        Linear cc { get; }
        Pointload VRk_c_re_max { get; }
        /// <summary>
        /// The VRk_c variants (max, max_As, hook, bond, re) can each be read on their own, next to
        /// the final VRk_re and VRd_re.
        /// </summary>
        Pointload VRk_c_re_max_As { get; }
        Pointload VRk_c_hook { get; }
        Pointload VRk_c_bond { get; }
        Pointload VRk_c_re { get; }
        Pointload VRk_re { get; }
        Pointload VRd_re { get; }
        Linear es { get; }
        Linear aMax { get; }
        Linear eMax { get; }
        int n { get; }
        int neff { get; }
        /// <summary>
        /// BetaV and BetaV_re are two separate doubles, each with its own BetaN_ combination below.
        /// </summary>
        double BetaV { get; }        
        double BetaN_BetaV { get; }
        double BetaV_re { get; }
        double BetaN_BetaV_re { get; }
        Distributedload fyk { get; }
        double GammaMs_re { get; }
    }
}
