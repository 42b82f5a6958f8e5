/*
 * Declares the read-only results of an ICC shear proof: Pointload actions and resistances, double
 * factors, and critical Linear values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Like IVcb90ICC, this extends only IProof, and every member is read-only.
    /// </summary>
    public interface IVcbICC : IProof
    {
        double Beta { get; }
        Pointload Vua { get; }
        Pointload Vb { get; }
        Pointload Vcb { get; }
        Pointload Phi_x_Vcb { get; }
        double Phi_Vcb { get; }
        double Psi_sV { get; }
        double Psi_coV { get; }
        double Psi_cV { get; }
        double Psi_hV { get; }
        double Lambda_Vcb { get; }
        Linear S_cr_V { get; }
        Linear C_cr_V { get; }
        Linear h_cr_V { get; }
    }
}
