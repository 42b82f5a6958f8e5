using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Governing anchors of a rail for the ETAD proofs.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IAnchorProofTotalETAD : IAnchorProofTotal<IAnchorMaxProofsETADTotal>
    {
    }
}
