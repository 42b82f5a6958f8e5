/*
 * Declares the read-only results of an ICC x proof: Pointload actions and resistances, Psi_ and
 * Phi factors, and critical Linear values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVcp_xICC : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }
        Pointload Vua_x { get; }
        Pointload Nb { get; }
        double Psi_sN_x { get; }
        double Psi_cN { get; }
        double Psi_cpN { get; }
        double Psi_edN_x { get; }
        double Psi_coN_x { get; }
        Pointload Ncb_x { get; }
        double kcp { get; }
        Pointload Vcp_x { get; }
        double Phi_cN { get; }
        /// <summary>
        /// Phi_x_Vcp_x is a Pointload, while Phi_cN is a double factor.
        /// </summary>
        Pointload Phi_x_Vcp_x { get; }
        Linear c_cr_N { get; }
        Linear s_cr_N { get; }
    }
}
