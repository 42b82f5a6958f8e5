/*
 * The EOTA rail proof groups totals for bending, lip flexure, anchors, validation, fatigue, fire
 * exposure and, unlike the ETAD and ICC proofs, seismic C2 deformations.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailProofEOTA : IRailProof
    {
        IBendingResistanceChannelProofEOTA BendingResistance { get; set; }
        ILocalFlexureOfLipsProofTotalEOTA LocalFlexureOfLipsProofTotal { get; set; }
        /// <summary>
        /// AnchorProofTotal alone has no setter, so it cannot be replaced from outside.
        /// </summary>
        IAnchorProofTotalEOTA AnchorProofTotal { get; }
        IRailValidationProof ValidationProof { get; set; }
        IFatigueLoadingRailProofTotal FatigueLoadingRailProofTotal { get; set; }
        IFireExposureRailProofTotal FireExposureRailProofTotal { get; set; }
        ISeismicDeformationsForCategoryC2 SeismicDeformationsForCategoryC2 { get; set; }
    }
}
