/*
 * One anchor with its index, position x, properties and settable proof; the converter lets
 * property grids expand it.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IAnchor
    {
        int Index { get; }
        SellaVia.Measurement.Linear x { get; }
        IAnchorProperties Properties { get; }
        IAnchorProof Proof { get; set; }
    }
}
