/*
 * Holds the outcome of a bending check on the channel: design and characteristic moment
 * resistances, the largest design moment, two lengths and a partial factor. It derives the
 * utilisation and the pass/fail result from the stored moments.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;


namespace VALDEZO.Calculation
{ 
    /// <summary>
    /// Proof of Bending Resistance of the channel for German /ETA detailvalidation 
    /// </summary>
    class BendingResistanceChannelProof : IBendingResistanceChannelProofETAD
    {
        #region Constructors

        public BendingResistanceChannelProof(){}
        #endregion
        #region Properties

        public int Field { get; internal set; }
        public PointMoment MRd_s_flex
        {
            get { return this.mRd_s_flex; }
        }

        public PointMoment MRk_s_flex
        {
            get { return this.mRk_s_flex; }
        }

        public Linear dx { get { return this._dx; } }

        public PointMoment maxMEd { get { return this._maxMEd; } }


        public bool IsSuccessful
        {
            // A BetaM_flex of -1, which signals zero resistance, fails through the >= 0 test, and
            // a passing ratio must also stay strictly below the limit.
            get { return BetaM_flex >= 0 && BetaM_flex < ProgramProperties.MaxStressUtilization; }

        }

        public double BetaM_flex
        {
            // Utilisation is maxMEd divided by MRd_s_flex, both read in Nm, e.g. 400 / 500 = 0.8.
            // A zero resistance returns -1 instead of dividing by zero.
            get { return this.mRd_s_flex[PointMoment.Nm] == 0 ? -1 : this._maxMEd[PointMoment.Nm] / this.mRd_s_flex[PointMoment.Nm]; }
        }

        public Linear xMax { get { return this._xMax; } }

        public double Gamma_Ms_flex
        {
            get { return this.gamma_Ms_flex; }
            internal set { this.gamma_Ms_flex = value; }
        }
        #endregion
        #region Fields
        private double gamma_Ms_flex = 0;
        private PointMoment mRd_s_flex = PointMoment.Create();



        private PointMoment mRk_s_flex = PointMoment.Create();

        private PointMoment _maxMEd = PointMoment.Create();
        private Linear _dx = Linear.Create();

        private Linear _xMax = Linear.Create();
        #endregion
    }
}
