/*
 * Declares the lookups that fetch individual ETA proof results for anchors, bolts, lips, rails and
 * supplementary reinforcement. Each lookup is typed by the kind of check it answers.
 */
using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Eta
{
    /// <summary>
    /// It has no access modifier, so the interface is internal to this assembly.
    /// </summary>
    interface IProofResolver
    {
        IFatigueLoadingAnchorProof GetAnchorProof_DeltaNRda();
        ITensionAnchorProofETAD GetAnchorProof_Nc();
        ITensionAnchorProofETAD GetAnchorProof_Ncp();
        IAnchorProofETADTensionShearInteraction GetAnchorProof_NcVcInteraction();
        IAnchorProofETADTensionShearInteraction GetAnchorProof_NcVc90Interaction();
        IAnchorProofETADTensionShearInteraction GetAnchorProof_NcVcpInteraction();
        IFireExposureAnchorProof GetAnchorProof_Nfia();
        /// <summary>
        /// The single-value and interaction fire checks share one return type, so it is the method
        /// called, not the type, that tells which proof is meant.
        /// </summary>
        IFireExposureAnchorProof GetAnchorProof_NfiaVfiaInteraction();
        ITensionAnchorProofETAD GetAnchorProof_Nsc();
        IAnchorProofETADTensionShearInteraction GetAnchorProof_NscVscInteraction();
        IShearAnchorProofETAD GetAnchorProof_Vc();
        IShearAnchorProofETAD GetAnchorProof_Vc90();
        IShearAnchorProofETAD GetAnchorProof_Vcp();
        IFireExposureAnchorProof GetAnchorProof_Vfia();
        IShearAnchorProofETAD GetAnchorProof_Vsc();
        IBoltProofETAD GetBoltProof_Nss();
        IBoltProofETAD GetBoltProof_NssVssInteraction();
        IBoltProofETAD GetBoltProof_Vss();
        ILocalFlexureOfLipsBoltProofETAD GetLipsProof_Nsl();
        ILocalFlexureOfLipsBoltProofETAD GetLipsProof_NslVslInteraction();
        ILocalFlexureOfLipsBoltProofETAD GetLipsProof_Vsl();
        IFatigueLoadingRailProof GetRailProof_DeltaNRdl();
        IBendingResistanceChannelProofETAD GetRailProof_Mflex();
        IFireExposureRailProof GetRailProof_Nfil();
        IFireExposureRailProof GetRailProof_NfilVfilInteraction();
        IFireExposureRailProof GetRailProof_Vfil();
        /// <summary>
        /// The only reinforcement lookup; unlike the other methods, its name has no symbol suffix.
        /// </summary>
        ISupplementaryReinforcement GetReinforcementProof();
    }
}
