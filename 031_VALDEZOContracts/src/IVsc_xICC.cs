/*
 * Declares an ICC x proof with a settable Beta, an integer nax, Pointload values and two Beta
 * ratios.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVsc_xICC : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; set; }
        Pointload Vua_x { get; }
        Pointload Vsc_x { get; }
        Pointload Phi_x_Vsc_x { get; }
        double Phi_Vsc_x { get; }
        int nax { get; }
        /// <summary>
        /// Beta_Vsc_x1 and Beta_Vsc_x2 are separate from the settable Beta.
        /// </summary>
        double Beta_Vsc_x1 { get; }
        double Beta_Vsc_x2 { get; }
    }
}
