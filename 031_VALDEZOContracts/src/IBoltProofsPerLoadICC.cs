/*
 * Per-load ICC proofs, looked up and selected by a whole IBolt.
 */
namespace VALDEZO.Contracts
{
    public interface IBoltProofsPerLoadICC : IBoltProofsPerLoad<IBoltProofICC>
    {
        IBoltProofICC GetBoltProof(IBolt bolt);
        void SetSelectedBoltProof(IBolt bolt);
    }
}
