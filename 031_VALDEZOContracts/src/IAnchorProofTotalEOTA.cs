using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Governing anchors of a rail for the EOTA proofs.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IAnchorProofTotalEOTA : IAnchorProofTotal<IAnchorMaxProofsEOTATotal>
    {
    }
}
