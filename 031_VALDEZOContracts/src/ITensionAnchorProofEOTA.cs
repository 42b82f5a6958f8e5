/*
 * Declares the read-only results of an EOTA tension anchor proof. It exposes characteristic and
 * design Pointload pairs for each failure mode, the double factors that scale them, Linear spacing
 * and edge values, a Surface, and two nested result objects.
 */
using SellaVia.Common;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface ITensionAnchorProofEOTA : IProof, IAnchorProofMaxEffect
    {
        Pointload NaEd { get; }
        /// <summary>
        /// NRk_pC12_15 is a second Pointload kept beside NRk_p, not a replacement for it.
        /// </summary>
        Pointload NRk_p { get; }
        Pointload NRk_pC12_15 { get; }
        /// <summary>
        /// fck_cyl is a Distributedload, so it is held in load-per-area units, not as a bare
        /// number.
        /// </summary>
        Distributedload fck_cyl { get; }
        Pointload NRd_p { get; }
        Pointload NRk_sc { get; }
        Pointload NRd_sc { get; }
        Pointload NRk_sa { get; }
        Pointload NRd_sa { get; }
        Pointload N0Rk_c { get; }
        double Alfa_ch { get; }
        /// <summary>
        /// The Psi_ members are plain doubles that stand next to N0Rk_c and NRk_c.
        /// </summary>
        double Psi_c { get; }
        double Psi_ch_sN { get; }
        double Psi_ch_eN { get; }
        double Psi_ch_cN { get; }
        double Psi_reN { get; }
        double Psi_ucr_N { get; }
        Pointload NRk_c { get; }
        Pointload NRd_c { get; }
        /// <summary>
        /// The four Beta_N_ doubles use the same suffixes c, p, sc and sa as the NRk and NRd pairs
        /// above.
        /// </summary>
        double Beta_N_c { get; }
        double Beta_N_p { get; }
        double Beta_N_sc { get; }
        double Beta_N_sa { get; }
        /// <summary>
        /// Each GammaM_ double is its own factor, one per suffix, so no single factor covers all
        /// modes.
        /// </summary>
        double GammaM_c { get; }
        double GammaM_cp { get; }
        double GammaM_sa { get; }
        double GammaM_sc { get; }
        Linear Hef { get; }
        Linear S_cr_N { get; }
        Linear C_cr_N { get; }
        /// <summary>
        /// Nsp and Ncb return nested INspEOTA and INcbEOTA objects, so callers read further results
        /// through them.
        /// </summary>
        INspEOTA Nsp { get; }
        double k1 { get; }
        double k2 { get; }
        Linear c1 { get; }
        Linear c21 { get; }
        Linear c22 { get; }
        Surface Ah { get; }
        INcbEOTA Ncb { get; }
        /// <summary>
        /// Alpha_eq is a double exposed together with the two _eq Pointload values that follow.
        /// </summary>
        double Alpha_eq { get; }
        Pointload N0Rk_sa_eq { get; }
        Pointload N0Rk_sc_eq { get; }

    }
}
