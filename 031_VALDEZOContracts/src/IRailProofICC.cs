/*
 * Mirrors the ETAD rail proof with ICC-typed bending, lip and anchor totals. The validation,
 * fatigue and fire members use the same types in all three proofs.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailProofICC : IRailProof
    {
        IBendingResistanceChannelProofICC BendingResistance { get; set; }
        ILocalFlexureOfLipsProofTotalICC LocalFlexureOfLipsProofTotal { get; set; }
        IAnchorProofTotalICC AnchorProofTotal { get; }
        IRailValidationProof ValidationProof { get; set; }
        IFatigueLoadingRailProofTotal FatigueLoadingRailProofTotal { get; set; }
        IFireExposureRailProofTotal FireExposureRailProofTotal { get; set; }
    }
}
