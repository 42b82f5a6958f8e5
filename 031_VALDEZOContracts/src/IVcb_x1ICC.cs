/*
 * Declares the read-only results of an ICC x1 shear proof: Pointload actions and resistances, a
 * reduced Linear value, Surface areas and Psi_ factors.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVcb_x1ICC : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }
        Pointload Vua_x { get; }
        Linear ca1_red { get; }
        Pointload Vb_x1 { get; }
        Surface AVco_x1 { get; }
        Surface AVc_x1 { get; }
        double Psi_edV { get; }
        double Psi_cV { get; }
        double Psi_hV { get; }
        Pointload Vcb_x1 { get; }
        double Phi_cV { get; }
        Pointload Phi_cV_x_Vcb_x1 { get; }
        /// <summary>
        /// Psi_ecV can be set, unlike the other factors, so a caller can change it after the proof
        /// is built.
        /// </summary>
        double Psi_ecV { get; set; }
    }
}
