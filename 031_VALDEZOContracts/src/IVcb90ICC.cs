/*
 * Declares the read-only results of an ICC shear proof at 90: Pointload actions and resistances,
 * Psi_ and Lambda factors, and critical Linear values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// This interface extends only IProof, not IAnchorProofMaxEffect.
    /// </summary>
    public interface IVcb90ICC : IProof
    {
        double Beta { get; }
        Pointload Vua { get; }
        Pointload Vb { get; }
        Pointload Vcb90 { get; }
        /// <summary>
        /// Phi_x_Vcb90 is a Pointload, while Phi_Vcb is its double factor.
        /// </summary>
        Pointload Phi_x_Vcb90 { get; }
        double Phi_Vcb { get; }
        double Psi_coV { get; }
        double Psi_cV { get; }
        double Psi_hV { get; }
        double Psi_sV { get; }
        double Lambda_Vcb { get; }
        Linear S_cr_V { get; }
        Linear C_cr_V { get; }
        Linear h_cr_V { get; }
        Linear ca2 { get; }
    }
}
