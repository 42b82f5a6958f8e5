/*
 * The ETAD counterpart of the EOTA shear anchor proof. It uses Alfa factors and K5 where the EOTA
 * one uses Psi factors and K8, and it has no seismic or edge-flag members.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IShearAnchorProofETAD : IProof, IAnchorProofMaxEffect
    {
        Pointload VaEd { get; }

        Pointload VRk_cp { get; }

        Pointload VRd_cp { get; }

        Pointload VRk_sc { get; }

        Pointload VRd_sc { get; }

        Pointload V0Rk_c { get; }

        Pointload NRk_c { get; }

        Linear c1_ { get; }

        /// <summary>
        /// Alfa_p has no V suffix, unlike the four other Alfa factors.
        /// </summary>
        double Alfa_p { get; }

        double Alfa_sV { get; }

        double Alfa_cV { get; }

        double Alfa_hV { get; }

        double Alfa_90V { get; }

        double Psi_reV { get; }

        Pointload VRk_c { get; }

        Pointload VRd_c { get; }


        double Beta_V_c { get; }

        double Beta_V_cp { get; }

        double Beta_V_sc { get; }

        double GammaM_c { get; }

        double GammaM_cp { get; }

        double GammaM_sc { get; }

        Linear S_cr_V { get; }

        Linear C_cr_V { get; }

        double K5 { get; }

        Linear H_cr_V { get; }

        /// <summary>
        /// As in the EOTA proof, supplementary reinforcement is the only settable member.
        /// </summary>
        ISupplementaryReinforcement SupplementaryReinforcement { get; set; }
    }
}
