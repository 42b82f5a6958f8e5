/*
 * Holds two maximum-effect anchor proofs, LocationParallelTan and LocationParallelNorm; the
 * ExpandableObjectConverter lets property grids expand it.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial interface ISupplementaryReinforcement
    {
        IAnchorProofMaxEffect LocationParallelTan { get; }

        IAnchorProofMaxEffect LocationParallelNorm { get; }
    }
}
