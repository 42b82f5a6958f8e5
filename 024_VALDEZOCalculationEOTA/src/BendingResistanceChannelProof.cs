using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Proof of bending resistance of the channel for EOTA, with the seismic resistance and the
    /// governing moment of each load.
    /// </summary>
    internal class BendingResistanceChannelProof : IBendingResistanceChannelProofEOTA
    {
        #region Properties

        public int Field { get; internal set; }

        public PointMoment MRd_s_flex { get; } = PointMoment.Create();

        public PointMoment MRk_s_flex { get; } = PointMoment.Create();

        public PointMoment M0Rk_s_flex_eq { get; } = PointMoment.Create();

        public double Alpha_eq { get; internal set; }

        public Linear dx { get; } = Linear.Create();

        public PointMoment maxMEd { get; } = PointMoment.Create();

        public Linear xMax { get; } = Linear.Create();

        public double Gamma_Ms_flex { get; internal set; }

        public List<IRailMaxMperLoad> MaxMperLoads { get; } = new List<IRailMaxMperLoad>();

        /// <summary>
        /// maxMEd / MRd_s_flex, e.g. 800 Nm over 1000 Nm gives 0.8; -1 when MRd_s_flex is 0.
        /// </summary>
        public double BetaM_flex
        {
            get { return this.MRd_s_flex[PointMoment.Nm] == 0 ? -1 : this.maxMEd[PointMoment.Nm] / this.MRd_s_flex[PointMoment.Nm]; }
        }

        /// <summary>
        /// A negative BetaM_flex (no resistance) fails, and so does the limit itself.
        /// </summary>
        public bool IsSuccessful
        {
            get { return BetaM_flex >= 0 && BetaM_flex < ProgramProperties.MaxStressUtilization; }
        }
        #endregion
    }
}
