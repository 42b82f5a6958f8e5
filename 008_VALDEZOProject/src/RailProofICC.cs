/*
 * Combines a rail's separate proof results into a single pass/fail verdict. The anchor total is
 * built from the rail in the constructor. Bending, lip flexure, validation, fatigue and fire
 * results are assigned through setters afterwards. IsSuccessful reads them all on each call, so
 * its answer depends on which results have been set.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class RailProofICC : IRailProofICC
    {
        public RailProofICC(IRail rail)
        {
            // The anchor total is created here and has no setter, so it is never null.
            anchorProofTotal = new AnchorProofTotalICC(rail);
        }
        public bool IsSuccessful
        {
            get
            {
                // Bending, lip flexure, the anchor total and validation must all be present and
                // pass. A missing one counts as failure. Fatigue and fire are optional, and a null
                // one counts as passing. The anchor part also fails when MaxLoadedAnchor is null,
                // for example with no anchors.
                if (bendingResistance != null && bendingResistance.IsSuccessful
                    && localFlexureOfLipsProofTotal != null && localFlexureOfLipsProofTotal.IsSuccessful
                    && anchorProofTotal != null && anchorProofTotal.MaxLoadedAnchor != null && anchorProofTotal.MaxLoadedAnchor.IsSuccessful
                    && validationProof != null && validationProof.IsSuccessful
                    && (fatigueLoadingRailProofTotal == null || fatigueLoadingRailProofTotal.IsSuccessful)
                    && (fireExposureRailProofTotal == null || fireExposureRailProofTotal.IsSuccessful)
                ) { return true; }

                return false;
            }
        }
        public IBendingResistanceChannelProofICC BendingResistance
        {
            get { return bendingResistance; }
            set { bendingResistance = value; }
        }

        public ILocalFlexureOfLipsProofTotalICC LocalFlexureOfLipsProofTotal
        {
            get { return localFlexureOfLipsProofTotal; }
            set { localFlexureOfLipsProofTotal = value; }
        }
        public IAnchorProofTotalICC AnchorProofTotal { get { return anchorProofTotal; } }

        public IRailValidationProof ValidationProof
        {
            get { return validationProof; }
            set { validationProof = value; }
        }

        public IFatigueLoadingRailProofTotal FatigueLoadingRailProofTotal
        {
            get { return fatigueLoadingRailProofTotal; }
            set { fatigueLoadingRailProofTotal = value; }
        }

        public IFireExposureRailProofTotal FireExposureRailProofTotal
        {
            get { return fireExposureRailProofTotal; }
            set { fireExposureRailProofTotal = value; }
        }

        public T getAs<T>() where T : IRailProof
        {
            // The cast goes through object because C# cannot convert this directly to an
            // unconstrained type parameter. When the type does not match, the default for T, null,
            // is returned.
            if (this is T) { return (T)(object)this; }
            return default(T);
        }

        private IBendingResistanceChannelProofICC bendingResistance;
        private ILocalFlexureOfLipsProofTotalICC localFlexureOfLipsProofTotal;
        private IAnchorProofTotalICC anchorProofTotal;
        private IRailValidationProof validationProof;
        private IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal;
        private IFireExposureRailProofTotal fireExposureRailProofTotal;
    }

}
