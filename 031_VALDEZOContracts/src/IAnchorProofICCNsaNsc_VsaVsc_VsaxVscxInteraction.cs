/*
 * ICC steel interaction of tension with shear in two directions: the tension and shear proofs, the
 * x-direction shear proofs, alpha exponents for NV1 and NV2, their beta terms, and an integer
 * DecisiveBlock.
 */
namespace VALDEZO.Contracts
{
    /// <summary>
    /// ICC B.6.3.2.1
    /// </summary>
    public interface IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }

        IShearAnchorProofICC ShearAnchorProof { get; }
        ITensionAnchorProofICC TensionAnchorProof { get; }

        IVsa_xICC Vsa_x { get; }
        IVsc_xICC Vsc_x { get; }

        double AlphaExponent_NV1 { get; }
        double AlphaExponent_NV2 { get; }

        double Beta_N { get; }
        double Beta_V1 { get; }
        double Beta_V2 { get; }
        double Beta_NV1 { get; }
        double Beta_NV2 { get; }

        int DecisiveBlock { get; }

    }
}
