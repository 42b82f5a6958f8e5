/*
 * Declares the results of an ICC x shear proof: Pointload actions and resistances, Surface areas
 * and their double ratio, and Psi_ factors.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVcb_xICC : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }
        Pointload Vua_x { get; }
        Linear ca2_red { get; }
        Pointload Vb_x { get; }
        Surface AVco { get; }
        Surface AVc { get; }
        /// <summary>
        /// AVc_Div_AVco is exposed as its own double beside the two Surface values.
        /// </summary>
        double AVc_Div_AVco { get; }
        double Psi_edV { get; }
        double Psi_cV { get; }
        double Psi_hV { get; }
        Pointload Vcb_x { get; }
        double Phi_cV { get; }
        Pointload Phi_cV_x_Vcb_x { get; }
        /// <summary>
        /// Psi_ecV is the only settable member, as in IVcb_x1ICC.
        /// </summary>
        double Psi_ecV { get; set; } 
    }
}
