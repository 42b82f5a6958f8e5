/*
 * Holds, for one design load, a PointMoment maxMEd and a Linear offset dx; all three members are
 * read-only.
 */
using System.ComponentModel;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailMaxMperLoad
    {
        Linear dx { get; }
        PointMoment maxMEd { get; }
        IDesignLoad Load { get; }
    }
}
