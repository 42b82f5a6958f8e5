/*
 * Holds one anchor's maximum EOTA proofs: steel and concrete tension and shear checks, two
 * interaction results, the 90-degree shear check, fire-exposure and fatigue proofs, supplementary
 * reinforcement, and five x-direction shear proofs. Every member is settable, so the set can be
 * filled in one proof at a time. Beta uses the same interaction type as the two named
 * interactions.
 */
namespace VALDEZO.Contracts
{
    /// <summary>
    /// CEN/TS 1992-4
    /// </summary>
    public interface IAnchorMaxProofsEOTA : IAnchorMaxProofs
    {
        IAnchorProofEOTATensionShearInteraction Beta { get; set; }

        //TENSION

        //Steel
        ITensionAnchorProofEOTA N_p { get; set; }
        ITensionAnchorProofEOTA N_sa { get; set; }

        //Concrete
        ITensionAnchorProofEOTA N_sc { get; set; }
        ITensionAnchorProofEOTA N_c { get; set; }
        ITensionAnchorProofEOTA N_sp { get; set; }
        ITensionAnchorProofEOTA N_cb { get; set; }

        //SHEAR

        //Steel
        IShearAnchorProofEOTA V_cp { get; set; }
        IShearAnchorProofEOTA_Vsa V_sa { get; set; }
        IShearAnchorProofEOTA V_sc { get; set; }
        IShearAnchorProofEOTA V_c { get; set; }

        //Concrete
        IAnchorProofEOTATensionShearInteraction Nsac_Vsac_Interaction { get; set; }
        IAnchorProofEOTATensionShearInteraction Nc_p_sp_Vc_cp_Interaction { get; set; }

        IShearAnchorProofEOTA V_c_90 { get; set; }

        //FireExposure
        IFireExposureAnchorProof N_fi_a { get; set; }
        IFireExposureAnchorProof V_fi_a { get; set; }
        IFireExposureAnchorProof N_V_fi_a_Interaction { get; set; }

        //Fatigue Loading
        IFatigueLoadingAnchorProof DeltaN { get; set; }

        ISupplementaryReinforcement SupplementaryReinforcement { get; set; }
        /// <summary>
        /// Each x-direction proof has its own EOTA type, separate from the plain shear proof types
        /// above.
        /// </summary>
        IVsc_xEOTA Vsc_x { get; set; }
        IVsa_xEOTA Vsa_x { get; set; }
        IVcp_xEOTA Vcp_x { get; set; }
        IVc_xEOTA Vc_x { get; set; }
        IVc90_xEOTA Vc90_x { get; set; }

    }
}
