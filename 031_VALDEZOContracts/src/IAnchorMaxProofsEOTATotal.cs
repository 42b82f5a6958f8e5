/*
 * Has the same slots as the EOTA maximum proofs, minus Beta, but each slot is typed IAnchor rather
 * than as a proof. It adds Nc_Vc90_Interaction, which the per-anchor EOTA set does not have. It
 * derives from IProof directly, not from IAnchorMaxProofs, so it has no Clear or removal method.
 */
namespace VALDEZO.Contracts
{
    /// <summary>
    /// CEN/TS 1992-4
    /// </summary>
    public interface IAnchorMaxProofsEOTATotal : IProof
    {
        //TENSION

        //Steel
        IAnchor N_cp { get; set; }
        IAnchor N_sa { get; set; }

        //Concrete
        IAnchor N_sc { get; set; }
        IAnchor N_c { get; set; }
        IAnchor N_sp { get; set; }
        IAnchor N_cb { get; set; }

        //SHEAR

        //Steel
        IAnchor V_cp { get; set; }
        IAnchor Vcp_x { get; set; }

        IAnchor V_sa { get; set; }
        IAnchor Vsa_x { get; set; }

        IAnchor V_sc { get; set; }
        IAnchor Vsc_x { get; set; }

        IAnchor V_c { get; set; }
        IAnchor Vc_x { get; set; }

        //Concrete
        IAnchor Nsac_Vsac_Interaction { get; set; }
        IAnchor Nc_p_sp_Vc_cp_Interaction { get; set; }

        IAnchor V_c_90 { get; set; }
        IAnchor Vc90_x { get; set; }
        IAnchor Nc_Vc90_Interaction { get; set; }

        //FireExposure
        IAnchor N_fi_a { get; set; }
        IAnchor V_fi_a { get; set; }
        IAnchor N_V_fi_a_Interaction { get; set; }

        //Fatigue Loading
        IAnchor DeltaN { get; set; }

        IAnchor SupplementaryReinforcement { get; set; }

    }
}
