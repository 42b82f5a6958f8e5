/*
 * The ICC tension-shear interaction holds Beta, the tension, shear and edge-parallel shear proofs,
 * and nine pairings: Ncb with Vcb, Vcb90 and Vcp, plus three terms each for the sc and sa steel
 * pairs.
 */
namespace VALDEZO.Contracts
{
    /// <summary>
    /// ICC B.6.3.3 (d)
    /// </summary>
    public interface IAnchorProofICCTensionShearInteraction : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }

        IShearAnchorProofICC ShearAnchorProof { get; }
        ITensionAnchorProofICC TensionAnchorProof { get; }
        IShearAnchorProofICC ShearParallelToEdgeAnchorProof { get; }

        double BetaNcb_BetaVcb { get; }
        double BetaNcb_BetaVcb90 { get; }
        double BetaNcb_BetaVcp { get; }
        double BetaNsc2_BetaVsc2 { get; }
        double BetaNsc_BetaVsc { get; }
        double Beta_Nsc_Vsc { get; }
        double BetaNsa2_BetaVsa2 { get; }
        double BetaNsa_BetaVsa { get; }
        double Beta_Nsa_Vsa { get; }
    }
}
