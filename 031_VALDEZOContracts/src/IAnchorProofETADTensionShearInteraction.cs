/*
 * The ETAD interaction result holds Beta, the proofs it draws on, and two parallel families, one
 * for Nc with Vc and one for Nc with Vcp. Each family has a plain term, a 1.5 term, a term divided
 * by 1.2, and a Minimum over the latter two; BetaNsc2_BetaVsc2 stands on its own.
 */
namespace VALDEZO.Contracts
{
    /// <summary>
    /// ETAD B.2.3.1 (iv)
    /// N * V Interaction
    /// </summary>
    public interface IAnchorProofETADTensionShearInteraction : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }

        IShearAnchorProofETAD ShearAnchorProof { get; }
        ITensionAnchorProofETAD TensionAnchorProof { get; }
        IShearAnchorProofETAD ShearParallelToEdgeAnchorProof { get; }



        double BetaNc_BetaVc { get; }
        double BetaNc15_BetaVc15 { get; }
        double BetaNc_BetaVc_Div_1dot2 { get; }
        double MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2 { get; }

        double BetaNc15_BetaVcp15 { get; }
        double BetaNc_BetaVcp { get; }
        double BetaNc_BetaVcp_Div_1dot2 { get; }
        double MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2 { get; }

        double BetaNsc2_BetaVsc2 { get; }

    }
}
