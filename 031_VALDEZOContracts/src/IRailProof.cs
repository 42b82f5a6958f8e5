/*
 * Base for the rail proofs of each design code; getAs lets a caller reach a specific variant such
 * as IRailProofEOTA.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailProof : IProof
    {
        T getAs<T>() where T : IRailProof;
    }
}
