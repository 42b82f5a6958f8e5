/*
 * Holds one anchor's maximum ETAD proofs: concrete tension and shear checks, three named
 * interaction pairings plus one for the 90-degree shear, fire and fatigue proofs, and
 * supplementary reinforcement. Unlike the EOTA and ICC sets, it has no steel checks. Beta uses the
 * same interaction type as the pairings, and every member is settable.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorMaxProofsETAD : IAnchorMaxProofs
    {
        IAnchorProofETADTensionShearInteraction Beta { get; set; }

        //TENSION

        //Concrete
        ITensionAnchorProofETAD N_cp { get; set; }
        ITensionAnchorProofETAD N_sc { get; set; }
        ITensionAnchorProofETAD N_c { get; set; }

        //SHEAR

        //Concrete
        IShearAnchorProofETAD V_cp { get; set; }
        IShearAnchorProofETAD V_sc { get; set; }
        IShearAnchorProofETAD V_c { get; set; }

        //INTERACTION
        IAnchorProofETADTensionShearInteraction Nc_Vcp_Interaction { get; set; }
        IAnchorProofETADTensionShearInteraction Nc_Vc_Interaction { get; set; }
        IAnchorProofETADTensionShearInteraction Nsc_Vsc_Interaction { get; set; }

        IShearAnchorProofETAD V_c_90 { get; set; }
        IAnchorProofETADTensionShearInteraction Nc_Vc90_Interaction { get; set; }

        //FireExposure
        IFireExposureAnchorProof N_fi_a { get; set; }
        IFireExposureAnchorProof V_fi_a { get; set; }
        IFireExposureAnchorProof N_V_fi_a_Interaction { get; set; }

        //Fatigue Loading
        IFatigueLoadingAnchorProof DeltaN { get; set; }

        ISupplementaryReinforcement SupplementaryReinforcement { get; set; }

    }
}
