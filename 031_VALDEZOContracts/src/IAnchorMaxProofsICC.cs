/*
 * Holds one anchor's maximum ICC proofs: steel and concrete tension and shear checks including
 * 90-degree variants, two multi-term interaction results, and five x-direction shear proofs, each
 * with its own ICC type. Beta uses the ICC tension-shear interaction type.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorMaxProofsICC : IAnchorMaxProofs
    {
        IAnchorProofICCTensionShearInteraction Beta { get; set; }

        //TENSION

        //Steel
        ITensionAnchorProofICC N_p { get; set; }
        ITensionAnchorProofICC N_sc { get; set; }
        ITensionAnchorProofICC N_sa { get; set; }

        //Concrete
        ITensionAnchorProofICC N_cb { get; set; }
        ITensionAnchorProofICC N_sb { get; set; }
        ITensionAnchorProofICC N_sb90 { get; set; }

        //SHEAR

        //Steel
        IShearAnchorProofICC V_cp { get; set; }
        IShearAnchorProofICC V_sc { get; set; }
        IShearAnchorProofICC V_sa { get; set; }

        //Concrete
        IShearAnchorProofICC V_cb { get; set; }

        IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction NsaNsc_VsaVsc_VsaxVscxInteraction { get; set; }
        IAnchorProofICCNnc_Vncy_VncxInteraction Nnc_Vncy_VncxInteraction { get; set; }

        IShearAnchorProofICC V_cb90 { get; set; }

        IVsc_xICC Vsc_x { get; set; }
        IVsa_xICC Vsa_x { get; set; }
        IVcp_xICC Vcp_x { get; set; }
        IVcb_xICC Vcb_x { get; set; }
        IVcb_x1ICC Vcb_x1 { get; set; }
    }
}
