/*
 * Fire exposure proof for an anchor: paired N and V Pointload values, their three double Beta
 * values, and the IProof and IAnchorProofMaxEffect members.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IFireExposureAnchorProof : IProof, IAnchorProofMaxEffect
    {
        Pointload Nad { get; }
        Pointload Vad { get; }
        Pointload NRd_fi_a { get; }
        Pointload VRd_fi_a { get; }
        double BetaNRd_fi_a { get; }
        double BetaVRd_fi_a { get; }
        double BetaNdfia2_BetaVdfia2 { get; }
    }
}
