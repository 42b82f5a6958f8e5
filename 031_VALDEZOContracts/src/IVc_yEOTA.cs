/*
 * Declares the read-only results of an EOTA shear proof in the y direction: Pointload resistances,
 * Psi_ch_ double factors, critical Linear values and geometry.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// This interface extends nothing, so unlike the x-direction shear contracts it is neither an
    /// IProof nor an IAnchorProofMaxEffect.
    /// </summary>
    public interface IVc_yEOTA
    {
        Pointload V0Rk_c { get; }
        double Psi_ch_sV { get; }
        double Psi_ch_cV { get; }
        double Psi_ch_hV { get; }
        double Psi_ch_90V { get; }
        double Psi_reV { get; }
        Pointload VRk_c { get; }
        Pointload VRd_c { get; }
        double Beta_V_c { get; }
        double GammaM_c { get; }
        Linear C_cr_V { get; }
        Linear S_cr_V { get; }
        /// <summary>
        /// C_cr_V, S_cr_V and H_cr_V are Linear values, listed apart from the double factors.
        /// </summary>
        Linear H_cr_V { get; }
        double k12 { get; }
        Linear c1 { get; }
        Linear c21 { get; }
        Linear c22 { get; }
        Distributedload fck_cyl { get; }
        Linear s { get; }
        Linear bch { get; }
        Linear h { get; }
        Linear hch { get; }
    }
}
