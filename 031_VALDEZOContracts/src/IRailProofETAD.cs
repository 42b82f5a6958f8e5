/*
 * Has the same layout as the EOTA rail proof, with ETAD-typed bending, lip and anchor members and
 * no seismic member. The anchor total again has no setter.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailProofETAD : IRailProof
    {
        IBendingResistanceChannelProofETAD BendingResistance { get; set; }
        ILocalFlexureOfLipsProofTotalETAD LocalFlexureOfLipsProofTotal { get; set; }
        IAnchorProofTotalETAD AnchorProofTotal { get; }
        IRailValidationProof ValidationProof { get; set; }
        IFatigueLoadingRailProofTotal FatigueLoadingRailProofTotal { get; set; }
        IFireExposureRailProofTotal FireExposureRailProofTotal { get; set; }
    }
}
