using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// One proof point along the rail of the German approval proof.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailProofPoint : IProof
    {
    }
}
