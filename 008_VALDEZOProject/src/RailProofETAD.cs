/*
 * Collects a rail's bending, local lip flexure, anchor, validation, fatigue and fire proofs, and
 * reports the rail as passing only when each required proof is present and passes. The anchor
 * total is built from the anchor list in the constructor and can't be replaced. Its lazily
 * computed MaxLoadedAnchor supplies the anchor part of the result.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Project
{
    internal class RailProofETAD : IRailProofETAD
    {
        private IBendingResistanceChannelProofETAD bendingResistance;
        private ILocalFlexureOfLipsProofTotalETAD localFlexureOfLipsProofTotal;
        private IAnchorProofTotalETAD anchorProofTotal;
        private IRailValidationProof validationProof;
        private IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal;
        private IFireExposureRailProofTotal fireExposureRailProofTotal;

        public RailProofETAD(IList<IAnchor> anchors)
        {
            // The anchor list is passed on by reference, so the anchor total reads the anchors as
            // they are when its results are first requested.
            anchorProofTotal = new AnchorProofTotalETAD(anchors);
        }

        public bool IsSuccessful
        {
            get
            {
                // Bending, lip flexure, anchors and validation are required and must be non-null.
                // Fatigue and fire count only when present. Because && short-circuits,
                // MaxLoadedAnchor, and its lazy computation, is reached only after bending and lip
                // flexure pass. With an empty anchor list it stays null, so the rail fails.
                return(bendingResistance != null && bendingResistance.IsSuccessful &&
                    localFlexureOfLipsProofTotal != null && localFlexureOfLipsProofTotal.IsSuccessful &&
                    anchorProofTotal != null && anchorProofTotal.MaxLoadedAnchor != null && anchorProofTotal.MaxLoadedAnchor.IsSuccessful &&
                    validationProof != null && validationProof.IsSuccessful &&
                    (fatigueLoadingRailProofTotal == null || fatigueLoadingRailProofTotal.IsSuccessful) &&
                    (fireExposureRailProofTotal == null || fireExposureRailProofTotal.IsSuccessful));
            }
        }

        #region Public Properties
        public IBendingResistanceChannelProofETAD BendingResistance { get => bendingResistance; set => bendingResistance = value; }

        public ILocalFlexureOfLipsProofTotalETAD LocalFlexureOfLipsProofTotal { get => localFlexureOfLipsProofTotal; set => localFlexureOfLipsProofTotal = value; }
        public IAnchorProofTotalETAD AnchorProofTotal { get => anchorProofTotal; }
        public IRailValidationProof ValidationProof { get => validationProof; set => validationProof = value; }
        public IFatigueLoadingRailProofTotal FatigueLoadingRailProofTotal { get => fatigueLoadingRailProofTotal; set => fatigueLoadingRailProofTotal = value; }
        public IFireExposureRailProofTotal FireExposureRailProofTotal { get => fireExposureRailProofTotal; set => fireExposureRailProofTotal = value; }
        #endregion
        #region Public Methods
        public T getAs<T>() where T : IRailProof
        {
            // Returns this instance as T, or default(T) when the instance does not implement T.
            if (this is T) { return (T)(object)this; } else { return default(T); }
        }
        #endregion
    }
}
