/*
 * Collects a rail's proof results and answers whether the rail passes as a whole. The anchor part
 * is built from the anchor list at construction. The bending, lip-flexure, validation, fatigue,
 * fire and seismic parts are assigned afterwards. IsSuccessful combines them, treating some as
 * required and others as optional.
 */
using System.Collections.Generic;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class RailProofEOTA : IRailProofEOTA
    {

        private IBendingResistanceChannelProofEOTA bendingResistance;
        private ILocalFlexureOfLipsProofTotalEOTA localFlexureOfLipsProofTotal;
        private IAnchorProofTotalEOTA anchorProofTotal;

        private IRailValidationProof validationProof;

        private IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal;

        private IFireExposureRailProofTotal fireExposureRailProofTotal;

        public RailProofEOTA(IList<IAnchor> anchors)
        {
            // The only part created here. AnchorProofTotal has no setter, so this part cannot be
            // replaced.
            anchorProofTotal = new AnchorProofTotalEOTA(anchors);
        }
        public bool IsSuccessful
        {
            get 
            {
                // Bending, lip flexure, validation and the governing anchor must all be present
                // and pass. Reading MaxLoadedAnchor triggers the lazy anchor evaluation, and an
                // empty anchor list leaves it null, which fails the rail.
                if (bendingResistance != null && bendingResistance.IsSuccessful
                    && localFlexureOfLipsProofTotal != null && localFlexureOfLipsProofTotal.IsSuccessful
                    && anchorProofTotal != null && anchorProofTotal.MaxLoadedAnchor != null && anchorProofTotal.MaxLoadedAnchor.IsSuccessful
                    && validationProof != null && validationProof.IsSuccessful)
                    if (fatigueLoadingRailProofTotal == null || fatigueLoadingRailProofTotal.IsSuccessful)
                        if (fireExposureRailProofTotal == null || fireExposureRailProofTotal.IsSuccessful)
                            return true;
                return false;
            }
        }

        public IBendingResistanceChannelProofEOTA BendingResistance
        {
            get
            {
                return bendingResistance;
            }
            set
            {
                bendingResistance = value;
            }
        }

        public ILocalFlexureOfLipsProofTotalEOTA LocalFlexureOfLipsProofTotal
        {
            get
            {
                return localFlexureOfLipsProofTotal;
            }
            set
            {
                localFlexureOfLipsProofTotal = value;
            }
        }

        public IAnchorProofTotalEOTA AnchorProofTotal
        {
            get
            {
                return anchorProofTotal;
            }
        }

        public IRailValidationProof ValidationProof
        {
            get
            {
                return validationProof;
            }
            set
            {
                validationProof = value;
            }
        }       

        public IFatigueLoadingRailProofTotal FatigueLoadingRailProofTotal
        {
            get
            {
                return fatigueLoadingRailProofTotal;
            }
            set
            {
                fatigueLoadingRailProofTotal = value;
            }
        }

        public IFireExposureRailProofTotal FireExposureRailProofTotal
        {
            get { return fireExposureRailProofTotal; }
            set { fireExposureRailProofTotal = value; }
        }

        public ISeismicDeformationsForCategoryC2 SeismicDeformationsForCategoryC2 { get; set; }

        /// <summary>
        /// Returns this object when it is a T, otherwise default(T), which is null for interface
        /// and class types.
        /// </summary>
        public T getAs<T>() where T : IRailProof
        {
            if (this is T) return (T)(object)this;
            return default(T);
        }
    }
}
