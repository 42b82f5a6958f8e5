/*
 * Wraps an AnchorMaxProofsICC created in the constructor and reports success through it, treating
 * missing results as failure.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class AnchorProofICC : IAnchorProofICC
    {

        public AnchorProofICC()
        {
            MaxProofs = new AnchorMaxProofsICC();
        }

        IAnchorMaxProofs IAnchorProof.MaxProofs => MaxProofs;

        public IAnchorMaxProofsICC MaxProofs { get; set; }
        public IAnchorTempProofsICC TempProofs { get; set; }
        
        public T getAs<T>() where T : IAnchorProof
        {
            // Casting through IAnchorProof gives the compiler a conversion to T. A non-matching T
            // returns default, which is null for reference types.
            if (this is T)
                return (T)(IAnchorProof)this;
            else
                return default;
        }

        public ISupplementaryReinforcement ExistingReinforcement { get { return null; } }

        public bool IsSuccessful
        {
            get
            {
                if (this.MaxProofs == null)
                    return false;

                return this.MaxProofs.IsSuccessful;
            }
        }
    }
}
