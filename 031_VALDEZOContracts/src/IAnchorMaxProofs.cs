/*
 * Base for per-anchor maximum proofs, which can be cleared or have proofs without an x direction
 * removed.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorMaxProofs : IProof
    {
        void Clear();
        void RemoveMaxProofsWithoutXDirection();
    }
}
