/*
 * Declares the read-only results of an ICC proof: Pointload actions and resistances, Psi_ factors,
 * and nested INcbICC values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVcpICC : IProof
    {
        double Beta { get; }
        Pointload Vua { get; }
        Pointload Vcp { get; }
        double kcp { get; }
        Pointload Phi_x_Vcp { get; }
        double Phi_Vcp { get; }
        Pointload Nb { get; }
        /// <summary>
        /// Ncb is a single Pointload, while NcbValues returns the full INcbICC result object.
        /// </summary>
        Pointload Ncb { get; }
        double Psi_sV { get; }
        double Psi_edN { get; }
        double Psi_coN { get; }
        double Psi_cN { get; }
        double Psi_cpN { get; }
        INcbICC NcbValues { get; }
    }
}
