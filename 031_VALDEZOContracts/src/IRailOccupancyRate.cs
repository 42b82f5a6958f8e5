/*
 * Extends IProof with an offset dx and one Beta value; the EOTA, ETAD and ICC variants below add
 * one Beta per check.
 */
using System.ComponentModel;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailOccupancyRate : IProof
    {
        Linear dx { get; }
        double Beta { get; }
    }
}
