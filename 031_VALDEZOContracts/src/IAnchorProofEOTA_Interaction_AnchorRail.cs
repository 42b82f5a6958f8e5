/*
 * The anchor-rail side of the EOTA interaction holds the tension, shear and edge-parallel shear
 * proofs it draws on, plus the x-direction steel shear proofs. It also holds the intermediate
 * terms, such as BetaNsac1_BetaVsac1, BetaNsac2_BetaRedVsac2 and the k14-weighted values, and the
 * flag IsVRd_Red.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorProofEOTA_Interaction_AnchorRail: IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }

        IShearAnchorProofEOTA ShearAnchorProof { get; }
        ITensionAnchorProofEOTA TensionAnchorProof { get; }
        IShearAnchorProofEOTA ShearParallelToEdgeAnchorProof { get; }

        IVsa_xEOTA Vsa_x { get; }
        IVsc_xEOTA Vsc_x { get; }

        bool IsVRd_Red { get; }

        double BetaNsac_BetaVsac_k14 { get; }
        double Beta_X_sac_k14 { get; }
        double Beta_X_sac { get; }
        double k14 { get; }

        double BetaNsac1_BetaVsac1 { get; }
        double BetaNsac2_BetaVsac2 { get; }
        double BetaNsac2_BetaRedVsac2 { get; }

        double BetaNsac_BetaVsac_Beta_x { get; }
    }
}
