/*
 * Fatigue proof result for an anchor: two Pointload values and a double Beta, on top of IProof and
 * IAnchorProofMaxEffect.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IFatigueLoadingAnchorProof : IProof, IAnchorProofMaxEffect
    {
        Pointload DeltaNad { get; }
        Pointload DeltaNRd_a {  get; }
        double BetaDeltaNRd_a { get; }
        
    }
}
