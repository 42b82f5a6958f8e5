/*
 * Single-method contract that returns the decisive IUtilizationProof.
 */
namespace VALDEZO.Contracts
{
    public interface IProofProvider
    {
        IUtilizationProof GetDecisiveProof();
    }
}
