/*
 * Holds one anchor's steel shear result for x-direction load; the internal setters take the
 * computed betas and the factor, and Beta reports the governing ratio.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	internal class Vsa_xProof : IVsa_xICC
	{
        /// <summary>
        /// The value -1 marks that no explicit beta has been assigned.
        /// </summary>
        private double beta = -1;

        public Vsa_xProof()
        {
            Vua_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Vsa_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            dx = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            Lambda_Vsa = 1d;
        }

        public Linear dx { get; private set; }
        public double Beta
        {
            get
            {
                // An assigned non-negative beta overrides Beta_Vsa_x1, e.g. setting 0.8 returns
                // 0.8 whatever Beta_Vsa_x1 holds.
                if (beta >= 0) return beta;
                return Beta_Vsa_x1;
            }
            set { beta = value; }
        }

        protected double Lambda_Vsa { get; private set; }
        public Pointload Vua_x { get; private set; }
        public Pointload Vsa_x { get; private set; }
        public double Phi_Vsa_x { get; internal set; }
        /// <summary>
        /// Design resistance, e.g. a factor of 0.5 times 10000 N gives 5000 N.
        /// </summary>
        public Pointload Phi_x_Vsa_x { get { return Phi_Vsa_x * Vsa_x; } }

        public int nax { get; internal set; }
        public double Beta_Vsa_x1 { get; internal set; }
        public double Beta_Vsa_x2 { get; internal set; }

        public bool IsSuccessful
        {
            get
            {
                // Strict comparison: a beta exactly equal to MaxStressUtilization counts as
                // failed.
                return Beta < ProgramProperties.MaxStressUtilization;
            }
        }
    }
}
