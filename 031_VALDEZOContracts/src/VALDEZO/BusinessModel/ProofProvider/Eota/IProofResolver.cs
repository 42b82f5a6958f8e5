/*
 * Declares getters for the EOTA proof objects, each returning one proof under its own specific
 * interface. By name prefix they group into anchor, bolt, lips, rail and reinforcement proofs,
 * plus five _x proofs. IUtilizationProofFactory offers a parallel set typed only as
 * IUtilizationProof.
 */
using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Eota
{
    public interface IProofResolver
    {
        IFatigueLoadingAnchorProof GetAnchorProof_DeltaNRda();

        ITensionAnchorProofEOTA GetAnchorProof_Nc();

        ITensionAnchorProofEOTA GetAnchorProof_Ncp();

        ITensionAnchorProofEOTA GetAnchorProof_Nsp();

        ITensionAnchorProofEOTA GetAnchorProof_Ncb();

        /// <summary>
        /// One combined interaction proof here, whereas ISymbolResolver offers separate interaction
        /// operands for Vc, Vc90 and Vcp.
        /// </summary>
        IAnchorProofEOTATensionShearInteraction GetAnchorProof_Nc_p_sp_Vc_cp_Interaction();

        IFireExposureAnchorProof GetAnchorProof_Nfia();

        IFireExposureAnchorProof GetAnchorProof_NfiaVfiaInteraction();

        ITensionAnchorProofEOTA GetAnchorProof_Nsc();

        IAnchorProofEOTATensionShearInteraction GetAnchorProof_NsacVsacInteraction();

        IShearAnchorProofEOTA GetAnchorProof_Vc();

        IShearAnchorProofEOTA GetAnchorProof_Vc90();

        IShearAnchorProofEOTA GetAnchorProof_Vcp();

        IFireExposureAnchorProof GetAnchorProof_Vfia();

        IShearAnchorProofEOTA GetAnchorProof_Vsc();

        IBoltProofEOTA GetBoltProof_Nss();

        IBoltProofEOTA GetBoltProof_NssVssInteraction();

        IBoltProofEOTA GetBoltProof_Vss();

        ILocalFlexureOfLipsBoltProofEOTA GetLipsProof_Nsl();

        ILocalFlexureOfLipsBoltProofEOTA GetLipsProof_NslVslInteraction();

        ILocalFlexureOfLipsBoltProofEOTA GetLipsProof_Vsl();

        ILocalFlexureOfLipsBoltProofEOTA GetLipsProof_Vsl_x();

        IFatigueLoadingRailProof GetRailProof_DeltaNRdl();

        IBendingResistanceChannelProofEOTA GetRailProof_Mflex();

        IFireExposureRailProof GetRailProof_Nfil();

        IFireExposureRailProof GetRailProof_NfilVfilInteraction();

        IFireExposureRailProof GetRailProof_Vfil();

        /// <summary>
        /// A single reinforcement proof, whereas the utilization factory splits reinforcement into
        /// VrdRe, NrdRe and NrdA.
        /// </summary>
        ISupplementaryReinforcement GetReinforcementProof();

        /// <summary>
        /// These five use the GetProof_ prefix; the factory names four of them GetAnchorProof_ and
        /// has no Vsa_x counterpart.
        /// </summary>
        IVsa_xEOTA GetProof_Vsa_x();

        IVsc_xEOTA GetProof_Vsc_x();

        IVc_xEOTA GetProof_Vc_x();

        IVc90_xEOTA GetProof_Vc90_x();

        IVcp_xEOTA GetProof_Vcp_x();
    }
}
