/*
 * Declares an ICC x proof with a settable Beta, an integer nax, Pointload values and two Beta
 * ratios.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVsa_xICC : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; set; }
        Pointload Vua_x { get; }
        Pointload Vsa_x { get; }
        Pointload Phi_x_Vsa_x { get; }
        double Phi_Vsa_x { get; }
        int nax { get; }
        /// <summary>
        /// Beta_Vsa_x1 and Beta_Vsa_x2 are separate from the settable Beta.
        /// </summary>
        double Beta_Vsa_x1 { get; }
        double Beta_Vsa_x2 { get; }
    }
}
