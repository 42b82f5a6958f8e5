/*
 * Base for per-anchor proofs; getAs yields the proof as a subtype T of IAnchorProof.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorProof : IProof
    {
        T getAs<T>() where T : IAnchorProof;

        ISupplementaryReinforcement ExistingReinforcement { get; }

        IAnchorMaxProofs MaxProofs { get; }

    }
}
