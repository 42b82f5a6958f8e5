/*
 * Holds an anchor's working values: a distance and two point loads, created as new objects by the
 * constructor, plus tension and shear proofs that callers assign later.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
    internal class AnchorTempProofsICC : IAnchorTempProofsICC
    {
        public AnchorTempProofsICC()
        {
            dx = Linear.Create();
            Nua = Pointload.Create();
            Vua = Pointload.Create();
        }
        public Linear dx { get; private set; }
        public Pointload Nua { get; private set; }
        public Pointload Vua { get; private set; }
        /// <summary>
        /// Stays null until a caller sets it.
        /// </summary>
        public ITensionAnchorProofICC TensionAnchorProof { get; set; }
        public IShearAnchorProofICC ShearAnchorProof { get; set; }
    }
}
