/*
 * Declares the ICC tension anchor proof: the Pointload Na_ua plus six nested result objects, one
 * for each typed sub-result.
 */
using SellaVia.Common;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface ITensionAnchorProofICC : IProof, IAnchorProofMaxEffect
    {
        Pointload Na_ua { get; }
        INscICC Nsc { get; }
        INsaICC Nsa { get; }
        INcbICC Ncb { get; }
        INpnICC Npn { get; }
        INsbICC Nsb { get; }
        INsb90ICC Nsb90 { get; }
    }
}
