/*
 * The EOTA anchor proof: its MaxProofs hides the base member with the EOTA type, and it adds a
 * settable TempProofs.
 */
namespace VALDEZO.Contracts
{
    /// <summary>
    /// CEN/TS 1992-4
    /// </summary>
    public interface IAnchorProofEOTA : IAnchorProof
    {
        IAnchorMaxProofsEOTA MaxProofs { get; }
        IAnchorTempProofsEOTA TempProofs { get; set; }
    }
}
