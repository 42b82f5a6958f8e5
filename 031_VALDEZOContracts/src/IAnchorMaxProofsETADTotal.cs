/*
 * Has the same slots as the ETAD maximum proofs, minus Beta, with each one typed IAnchor. It
 * derives from IProof directly, so it lacks the Clear and removal methods of IAnchorMaxProofs.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorMaxProofsETADTotal : IProof
    {
        //TENSION

        //Concrete
        IAnchor N_cp { get; set; }
        IAnchor N_sc { get; set; }
        IAnchor N_c { get; set; }

        //SHEAR

        //Concrete
        IAnchor V_cp { get; set; }
        IAnchor V_sc { get; set; }
        IAnchor V_c { get; set; }

        //INTERACTION
        IAnchor Nc_Vcp_Interaction { get; set; }
        IAnchor Nc_Vc_Interaction { get; set; }
        IAnchor Nsc_Vsc_Interaction { get; set; }

        IAnchor V_c_90 { get; set; }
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
