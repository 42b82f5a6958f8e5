/*
 * CEN variant of the supplementary reinforcement check. It adds reinforcement areas, geometry,
 * steel strength, anchor and reinforcement resistances, bar counts and the lap splice data. The
 * utilizations BetaA, BetaN_BetaA and Beta_re are set by the calculation. Beta reports the largest
 * of the three, while IsSuccessful tests only BetaA and BetaN_BetaA.
 */
using System;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class SupplementaryReinforcementCEN : SupplementaryReinforcement, ISupplementaryReinforcementCENEOTA
    {
        public Surface As { get; } = Surface.Create();
        public Linear dsL { get; } = Linear.Create();

        public Linear aMax { get; } = Linear.Create();
        public Linear eMax { get; } = Linear.Create();
        public Linear d { get; } = Linear.Create();
        public Linear z { get; } = Linear.Create();
        public Linear cc { get; } = Linear.Create();
        public Linear es { get; } = Linear.Create();
        public Distributedload fyk { get; } = Distributedload.Create();
        public Pointload NRd_a { get; } = Pointload.Create();
        public Pointload N0Rd_a { get; } = Pointload.Create();

        public Pointload NhEd_re { get; } = Pointload.Create();
        public Surface As_edge { get; } = Surface.Create();
        /// <summary>
        /// Starts at 1.15 unless the calculation assigns another value.
        /// </summary>
        public double GammaMs_re { get; set; } = 1.15;
        public Pointload NRd_re { get; } = Pointload.Create();
        public Pointload NRk_re { get; } = Pointload.Create();
        public Pointload N0Rk_re { get; } = Pointload.Create();
        public Linear Sum_li { get; } = Linear.Create();
        public Pointload maxVEd { get; } = Pointload.Create();
        public Linear s_re { get; } = Linear.Create();

        public SupplementaryReinforcementCEN()
            : base()
        {
        }
        public int n { get; set; }

        public int neff { get; set; }

        public double BetaA { get; set; }
        public double BetaN_BetaA { get; set; }
        public double Beta_re { get; set; }

        /// <summary>
        /// Both ratios must be strictly below the limit. For example, BetaA 0.7, BetaN_BetaA 0.9
        /// and Beta_re 1.2 pass here, while Beta reports 1.2.
        /// </summary>
        public override bool IsSuccessful => this.BetaA < VALDEZO.Contracts.ProgramProperties.MaxStressUtilization
                            && this.BetaN_BetaA < VALDEZO.Contracts.ProgramProperties.MaxStressUtilization;

        public double alpha1 { get; set; }
        public double alpha2 { get; set; }
        public IAnchorageOutsideBreakoutbodyCENEOTA LapSplice { get; set; }
        /// <summary>
        /// With 0.7, 0.9 and 1.2 the result is 1.2. A NaN in any of the three makes Math.Max, and
        /// therefore Beta, NaN.
        /// </summary>
        public override double Beta => Math.Max(Math.Max(this.BetaA, this.BetaN_BetaA), this.Beta_re);
        public double Alpha_eq_NRk_re { get; set; }
        public double Alpha_eq_NRd_a { get; set; }
        public double Alpha_gap { get; set; }
    }
}
