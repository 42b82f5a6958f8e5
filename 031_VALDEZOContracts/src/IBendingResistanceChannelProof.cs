/*
 * Bending proof for a channel: field number, position dx, maximum moment maxMEd and its position
 * xMax; it can be expanded in property grids.
 */
using SellaVia.Measurement;
using System;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBendingResistanceChannelProof : IProof
    {
        Linear dx { get; }
        Int32 Field { get; }
        PointMoment maxMEd { get; }
        Linear xMax { get; }
    }
}
