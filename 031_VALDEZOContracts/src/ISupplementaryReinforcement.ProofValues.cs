/*
 * Adds the shared result values of a supplementary reinforcement proof to the partial interface,
 * which also derives from IProof and IAnchorProofMaxEffect.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{ 
    public partial interface ISupplementaryReinforcement : IProof, IAnchorProofMaxEffect
    {
        Pointload NaEd { get; }
        Pointload VaEd { get; }
        Pointload VaEd_x { get; }
        Linear ds { get; }
        Linear a { get; }
        double Beta { get; }
    }
}
