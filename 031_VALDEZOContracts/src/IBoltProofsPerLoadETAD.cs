/*
 * Per-load ETAD proofs, looked up and selected by a whole IBolt.
 */
namespace VALDEZO.Contracts
{
    public interface IBoltProofsPerLoadETAD : IBoltProofsPerLoad<IBoltProofETAD>
    {
        IBoltProofETAD GetBoltProof(IBolt bolt);
        void SetSelectedBoltProof(IBolt bolt);
    }
}
