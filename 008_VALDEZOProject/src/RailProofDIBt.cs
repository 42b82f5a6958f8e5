/*
 * Holds a rail's proof points, its validation proof and a bolt total. The rail passes when every
 * proof point passes and then the validation proof passes.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Project
{
    internal class RailProofDIBt : IRailProofDIBt
    {
        private IRailValidationProof validationProof;
        private IList<IRailProofPoint> proofPoints;
        private IBoltProofTotalDIBt boltProofTotal;

        public RailProofDIBt() { }

        public IRailValidationProof ValidationProof { get => validationProof; set => validationProof = value; }
        public IList<IRailProofPoint> ProofPoints { get => proofPoints; set => proofPoints = value; }

        public IBoltProofTotalDIBt BoltProofTotal { get => boltProofTotal; set => boltProofTotal = value; }

        public T getAs<T>() where T : IRailProof
        {
            if (this is T) { return (T)(object)this; } else { return default(T); }
        }

        public bool IsSuccessful
        {
            get {
                // ProofPoints and validationProof must both be set before this is read. The loop
                // returns at the first failing point. BoltProofTotal plays no part in the result,
                // and an empty list leaves the decision to the validation proof alone.
                for (int i = 0; i < ProofPoints.Count; i++)
                {
                    if (!(ProofPoints[i]).IsSuccessful) { return false; }
                }

                return (validationProof.IsSuccessful);
            }
        }
    }
}
