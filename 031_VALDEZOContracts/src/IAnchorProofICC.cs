/*
 * The ICC anchor proof: MaxProofs hides the base member with the ICC type, and it adds a settable
 * TempProofs.
 */
namespace VALDEZO.Contracts
{
    /// <summary>
    /// ICC B.6
    /// </summary>
    public interface IAnchorProofICC : IAnchorProof
    {
        IAnchorMaxProofsICC MaxProofs { get; }
        IAnchorTempProofsICC TempProofs { get; set; }
    }
}
