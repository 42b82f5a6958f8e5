/*
 * Declares the read-only results of an EOTA x shear proof: an integer direction, Pointload
 * resistances, Psi_ factors, critical Linear values and equivalent values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVcp_xEOTA : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }
        /// <summary>
        /// Vx_Direction is an int; no enum restricts which values it may hold.
        /// </summary>
        int Vx_Direction { get; } 
        Pointload VaEd_x { get; }
        Pointload N0Rk_c { get; }
        Pointload NRkc_x { get; }
        double Psi_sN_x { get; }
        double Psi_cN_x { get; }
        double Psi_eN_x { get; }
        double Psi_reV { get; }
        double k8 { get; }
        Pointload VRk_cp_x { get; }
        Pointload VRd_cp_x { get; }
        /// <summary>
        /// c_cr_N and s_cr_N are lowercase here, unlike C_cr_N and S_cr_N in the tension contracts.
        /// </summary>
        Linear c_cr_N { get; }
        Linear s_cr_N { get; }
        double GammaM_c { get; }
        Linear c21 { get; }
        Linear c22 { get; }
        double Alpha_eq { get; }
        double Alpha_gap { get; }
        Pointload V0Rk_cp_x_eq { get; }
    }
}
