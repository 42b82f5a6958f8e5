/*
 * A generic summary over all anchors, giving the anchors with the maximum tension, shear,
 * edge-parallel shear and combined load, plus the maximum loaded anchor's proof of type T.
 */
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IAnchorProofTotal<T> : IProof where T : IProof
    {
        IAnchor MaxTensionAnchor { get; }
        IAnchor MaxShearAnchor { get; }
        IAnchor MaxShearParallelToEdgeAnchor { get; }
        IAnchor MaxCombinedShearTensionAnchor { get; }
        T MaxLoadedAnchor { get; }
    }
}
