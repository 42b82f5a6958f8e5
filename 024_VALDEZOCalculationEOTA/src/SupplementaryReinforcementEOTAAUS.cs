/*
 * Holds the inputs and results of one supplementary reinforcement check; the Beta and IsSuccessful
 * overrides both derive from Beta_re, so Beta_re alone decides the outcome.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    class SupplementaryReinforcementEOTAAUS : SupplementaryReinforcement, ISupplementaryReinforcementEOTAAUS
    {
        /// <summary>
        /// The Linear and Pointload values are created once and filled through their indexers;
        /// these properties have no setter.
        /// </summary>
        public Linear s_re { get; } =Linear.Create();
        public Linear Lsyt { get; } = Linear.Create();
        public Linear Sum_Lst { get; } = Linear.Create();
        public Pointload Nre { get; } = Pointload.Create();
        public Pointload Phi_re_Sum_Nstj { get; } = Pointload.Create();
        public Pointload Sum_Nstj { get; } = Pointload.Create();
        public Linear cd { get; } = Linear.Create();


        public SupplementaryReinforcementEOTAAUS()
        {
        }

        public override double Beta
        {
            get
            {
                return Beta_re;
            }
        }

        public override bool IsSuccessful
        {
            get
            {
                // The test is strictly below the limit, so a Beta_re equal to MaxStressUtilization
                // counts as failed.
                return Beta_re < ProgramProperties.MaxStressUtilization;
            }
        }

        public int n_re { get; set; }
        public double Beta_re { get; set; }
        public double Phi_re { get; set; }
        public double k1 { get; set; }
        public double k2 { get; set; }
        public double k3 { get; set; }
        public IAnchorageOutsideBreakoutbodyEOTAAUS LapSplice { get; set; }
    }
}
