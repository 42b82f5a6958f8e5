using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// ICC B6.3.3
    /// </summary>
    public interface IAnchorTempProofsICC
    {
        /// <summary>
        /// x-Koordinate of max. Effect
        /// </summary>
        Linear dx { get; }

        /// <summary>
        /// Nua and Vua are the loads at dx.
        /// </summary>
        Pointload Nua { get; }
        Pointload Vua { get; }

        ITensionAnchorProofICC TensionAnchorProof { get; set; }
        IShearAnchorProofICC ShearAnchorProof { get; set; }
    }
}
