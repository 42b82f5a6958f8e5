using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Governing anchors of a rail for the ICC proofs.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IAnchorProofTotalICC : IAnchorProofTotal<IAnchorMaxProofsICCTotal>
    {
    }
}
