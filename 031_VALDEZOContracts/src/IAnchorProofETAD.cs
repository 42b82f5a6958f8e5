/*
 * One anchor's ETAD proof: the loads NaEd and VaEd, settable tension, shear, edge-parallel shear,
 * fire and fatigue proofs, separate tension and shear betas, and interaction terms including the
 * versions divided by 1.2. MaxProofs hides the base member with the ETAD type, and
 * IsRotationallySoft is settable.
 */
using SellaVia.Measurement;
namespace VALDEZO.Contracts
{
    public interface IAnchorProofETAD : IAnchorProof, IProof, IAnchorProofMaxEffect
    {
        Pointload NaEd { get; }
        Pointload VaEd { get; }

        ITensionAnchorProofETAD TensionAnchorProof { get; set; }
        IShearAnchorProofETAD ShearAnchorProof { get; set; }
        IShearAnchorProofETAD ShearParallelToEdgeAnchorProof { get; set; }
        IFireExposureAnchorProof FireExposureAnchorProof { get; set; }
        IFatigueLoadingAnchorProof FatigueLoadingAnchorProof { get; set; }

        double Beta_N { get; }
        double Beta_V { get; }

        //Interaction
        double BetaNc15_BetaVcp15 { get; }
        double BetaNc_BetaVcp { get; }
        double BetaNc15_BetaVc15 { get; }
        double BetaNc_BetaVc { get; }
        double BetaNsc2_BetaVsc2 { get; }

        IAnchorMaxProofsETAD MaxProofs { get; }

        bool IsRotationallySoft { get; set; }


        double BetaNc_BetaVc_Div_1dot2 { get; }
        double BetaNc_BetaVcp_Div_1dot2 { get; }
    }
}
