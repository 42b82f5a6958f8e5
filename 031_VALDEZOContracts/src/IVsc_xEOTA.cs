/*
 * Declares an EOTA x shear proof with a settable Beta, an integer nax, Pointload resistances and
 * equivalent values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVsc_xEOTA : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; set; }
        Pointload VaEd_x { get; }
        Pointload VRdsc_x { get; }
        /// <summary>
        /// nax is the only integer in this contract, as in IVsa_xEOTA.
        /// </summary>
        int nax { get; }
        Pointload VRksc_x { get; }
        double GammaMsc_x { get; }
        double Alpha_eq { get; }
        double Alpha_gap { get; }
        Pointload V0Rksc_x_eq { get; }

    }
}
