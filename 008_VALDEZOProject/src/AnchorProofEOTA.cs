/*
 * Wraps one AnchorMaxProofsEOTA, created in the constructor and never replaced, and reports its
 * verdict as IsSuccessful. It also exposes that object as the general IAnchorMaxProofs and its
 * reinforcement as ExistingReinforcement. getAs returns this object when it implements T, and
 * default otherwise.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class AnchorProofEOTA : IAnchorProofEOTA
    {
        public AnchorProofEOTA()
        {
            MaxProofs = new AnchorMaxProofsEOTA();
        }

        public bool IsSuccessful
        {
            get
            {
                return MaxProofs.IsSuccessful;
            }
        }

        public IAnchorMaxProofsEOTA MaxProofs
        {
            get;
        }

        IAnchorMaxProofs IAnchorProof.MaxProofs => MaxProofs;

        public IAnchorTempProofsEOTA TempProofs
        {
            get;
            set;
        }

        public ISupplementaryReinforcement ExistingReinforcement => MaxProofs?.SupplementaryReinforcement;

        public T getAs<T>() where T : IAnchorProof
        {
            T result = default;
            if (this is T)
            {
                result = (T)(IAnchorProof)this;
            }

            return result;
        }
    }
}
