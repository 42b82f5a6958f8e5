/*
 * Declares the read-only results of an ETAD tension anchor proof. Compared with the EOTA contract,
 * it uses Alfa_ factors in place of several Psi_ch_ factors, has a cp mode in place of p, and has
 * no nested result objects.
 */
using SellaVia.Common;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface ITensionAnchorProofETAD : IProof, IAnchorProofMaxEffect
    {
        Pointload NaEd { get; }
        /// <summary>
        /// NRk_cp and NRd_cp pair with Beta_N_cp and GammaM_cp, following the same suffix pattern
        /// as the c and sc members.
        /// </summary>
        Pointload NRk_cp { get; }
        Pointload NRk_pC12_15 { get; }
        Pointload NRd_cp { get; }
        Pointload NRk_sc { get; }
        Pointload NRd_sc { get; }
        Pointload N0Rk_c { get; }
        /// <summary>
        /// The Alfa_ doubles sit where ITensionAnchorProofEOTA has Psi_c and the Psi_ch_ factors.
        /// </summary>
        double Alfa_ch { get; }
        double Alfa_sN { get; }
        double Alfa_eN { get; }
        double Alfa_cN { get; }
        double Psi_reN { get; }
        double Psi_ucr_N { get; }
        Pointload NRk_c { get; }
        Pointload NRd_c { get; }
        double Beta_N_c { get; }
        double Beta_N_cp { get; }
        double Beta_N_sc { get; }
        double GammaM_c { get; }
        double GammaM_cp { get; }
        double GammaM_sc { get; }
        Linear Hef { get; }
        Linear S_cr_N { get; }
        Linear C_cr_N { get; }
    }
}
