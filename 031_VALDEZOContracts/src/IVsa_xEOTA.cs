/*
 * Declares an EOTA x shear proof with a settable Beta, an integer nax, Pointload resistances and
 * equivalent values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVsa_xEOTA : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; set; }
        Pointload VaEd_x { get; }
        Pointload VRdsa_x { get; }
        /// <summary>
        /// nax is the only integer in this contract.
        /// </summary>
        int nax { get; }
        Pointload VRksa_x { get; }
        double GammaMsa_x { get; }
        double Alpha_eq { get; }
        double Alpha_gap { get; }
        Pointload V0Rksa_x_eq { get; }
    }
}
