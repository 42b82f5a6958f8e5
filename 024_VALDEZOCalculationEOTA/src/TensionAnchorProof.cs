/*
 * Holds the inputs, partial factors and utilization ratios of one proof, grouped into parameter,
 * feedback and result regions. The unit-aware values are created empty when the object is built
 * and are filled in by other code. The Beta ratios are set by callers. IsSuccessful then reads
 * those ratios together with the Beta of the Nsp proof to give the overall verdict.
 */
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    class TensionAnchorProof : ITensionAnchorProofEOTA
    {
        public TensionAnchorProof()
        {
            // Nsp is created here, so by default IsSuccessful also checks Nsp.Beta. If Nsp is
            // later set to null, that term counts as passed.
            Nsp = new NspProof();
        }
        #region Parameters
        public double k2 { get; set; }
        public Linear dx { get; } = Linear.Create();
        public Surface Ah { get; } = Surface.Create();
        public Pointload NRk_p { get; } = Pointload.Create();
        public Pointload NRk_pC12_15 { get; } = Pointload.Create();
        public Pointload NRd_p { get; } = Pointload.Create();
        public Pointload N0Rk_c { get; } = Pointload.Create();
        public Pointload NRk_c { get; } = Pointload.Create();
        public Pointload NRd_c { get; } = Pointload.Create();
        public Pointload NaEd { get; } = Pointload.Create();
        public Linear Hef { get; } = Linear.Create();
        public Linear S_cr_N { get; } = Linear.Create();
        public Linear C_cr_N { get; } = Linear.Create();
        public Pointload NRd_sa { get; } = Pointload.Create();
        public Pointload NRk_sa { get; } = Pointload.Create();
        public Pointload NRd_sc { get; } = Pointload.Create();
        public Pointload NRk_sc { get; } = Pointload.Create();
        /// <summary>
        /// The Psi factors have internal setters, so only code in this assembly can assign them.
        /// The plain settable properties accept values from any caller.
        /// </summary>
        public double Psi_c { get; internal set; }
        public double Psi_ch_sN { get; internal set; }
        public double Psi_ch_eN { get; internal set; }
        public double Psi_ch_cN { get; internal set; }
        public double Psi_reN { get; internal set; }
        public double Psi_ucr_N { get; internal set; }
        public Distributedload fck_cyl { get; } = Distributedload.Create();
        public Linear c1 { get; } = Linear.Create();
        public Linear c21 { get; } = Linear.Create();
        public Linear c22 { get; } = Linear.Create();
        #endregion
        #region Feedback
        public double GammaM_sa { get; set; }
        public double GammaM_sc { get; set; }
        public double GammaM_c { get; set; }
        public double GammaM_cp { get; set; }
        public double Alfa_ch { get; internal set; }
        public INspEOTA Nsp { get; internal set; }

        public double k1 { get; set; }
        /// <summary>
        /// Alpha_eq is fixed at 1 and has no setter.
        /// </summary>
        public double Alpha_eq { get => 1; }
        #endregion
        #region Results
        /// <summary>
        /// The comparisons are strict, so a ratio exactly equal to MaxStressUtilization fails. A
        /// NaN ratio also fails, because every comparison with NaN is false.
        /// </summary>
        public bool IsSuccessful => Beta_N_c < ProgramProperties.MaxStressUtilization &&
                                  Beta_N_p < ProgramProperties.MaxStressUtilization &&
                                  Beta_N_sa < ProgramProperties.MaxStressUtilization &&
                                  Beta_N_sc < ProgramProperties.MaxStressUtilization &&
                                  (Nsp == null ? true : Nsp.Beta < ProgramProperties.MaxStressUtilization);

        /// <summary>
        /// Ncb is not part of IsSuccessful.
        /// </summary>
        public INcbEOTA Ncb { get; set; }

        public double Beta_N_c { get; set; }
        public double Beta_N_p { get; set; }
        public double Beta_N_sa { get; set; }
        public double Beta_N_sc { get; set; }
        public Pointload N0Rk_sa_eq { get; } = Pointload.Create();
        public Pointload N0Rk_sc_eq { get; } = Pointload.Create();
        #endregion
    }
}
