/*
 * Holds one anchor's concrete-side shear result for x-direction load, where internal setters store
 * the betas and the factor and Beta reports the governing ratio.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
    internal class Vsc_xProof : IVsc_xICC
    {
        /// <summary>
        /// Starts at -1, meaning that no explicit beta has been assigned yet.
        /// </summary>
        private double beta = -1;

        public Vsc_xProof()
        {
            Vua_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Vsc_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            dx = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            Lambda_Vsc = 1d;
        }

        public Linear dx { get; private set; }
        public double Beta
        {
            get
            {
                // Any assigned non-negative value wins over Beta_Vsc_x1, so assigning 0 forces a
                // beta of 0.
                if (beta >= 0) return beta;
                return Beta_Vsc_x1;
            }
            set { beta = value; }
        }
        
        protected double Lambda_Vsc { get; private set; }
        public Pointload Vua_x { get; private set; }
        public Pointload Vsc_x { get; private set; }
        public double Phi_Vsc_x { get; internal set; }
        /// <summary>
        /// Design resistance, e.g. a factor of 0.5 times 8000 N gives 4000 N.
        /// </summary>
        public Pointload Phi_x_Vsc_x { get { return Phi_Vsc_x * Vsc_x; } }

        public int nax { get; internal set; }
        public double Beta_Vsc_x1 { get; internal set; }
        public double Beta_Vsc_x2 { get; internal set; }

        public bool IsSuccessful
        {
            get
            {
                // The comparison is strict, so a beta equal to MaxStressUtilization makes the
                // result unsuccessful.
                return Beta < ProgramProperties.MaxStressUtilization;
            }
        }
    }
}
