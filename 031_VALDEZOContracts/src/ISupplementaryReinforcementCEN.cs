/*
 * Extends the supplementary reinforcement proof with read-only CEN results: Surface areas, Linear
 * lengths, two integer counts, a Distributedload value, double factors and Pointload values.
 * Callers can only read these results.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface ISupplementaryReinforcementCEN : ISupplementaryReinforcement
    {
        /// <summary>
        /// As and As_edge are two separate Surface values, not one area split in two.
        /// </summary>
        Surface As { get; }
        Surface As_edge { get; }
        Linear dsL { get; }
        Linear d { get; }
        Linear z { get; }
        Linear aMax { get; }
        Linear eMax { get; }
        Linear cc { get; }
        Linear es { get; }
        int n { get; }
        int neff { get; }
        Distributedload fyk { get; }
        double BetaA { get; }
        double BetaN_BetaA { get; }
        Pointload NhEd_re { get; }
        Pointload NRd_a { get; }
        Pointload NRk_re { get; }
        Pointload NRd_re { get; }
        /// <summary>
        /// GammaMs_re is a plain double, not a measured quantity like the Pointload values above
        /// it.
        /// </summary>
        double GammaMs_re { get; }
        Linear Sum_li { get; }

    }
}
