/*
 * Exposes the inputs, factors and results of an EOTA shear check on one anchor. These include the
 * acting VaEd, characteristic and design resistances with reduced variants, Psi and GammaM
 * factors, geometry and concrete strength, edge flags and seismic values. Because it extends
 * IAnchorProofMaxEffect, it can be used wherever a maximum-effect entry is expected, as in
 * ISupplementaryReinforcement.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IShearAnchorProofEOTA : IProof, IAnchorProofMaxEffect
    {
        Pointload VaEd { get; }

        /// <summary>
        /// The sign is an int kept apart from VaEd; the contract does not say whether VaEd itself
        /// carries a sign.
        /// </summary>
        int Sign_VaEd { get; }

        Pointload VRk_cp { get; }

        Pointload V0Rk_cp_y_eq { get; }

        Pointload VRd_cp { get; }

        Pointload VRk_sa { get; }

        Pointload VRd_sa { get; }

        Pointload red_VRd_sa { get; }

        Pointload VRk_sc { get; }

        Pointload VRd_sc { get; }

        Pointload red_VRd_sc { get; }

        Pointload V0Rk_c { get; }

        Pointload V0Rk_c_y_eq { get; }

        /// <summary>
        /// The shear proof refers to a complete ITensionAnchorProofEOTA, beside the NRk_c and
        /// N0Rk_c values.
        /// </summary>
        ITensionAnchorProofEOTA NRkc_ShearAnchorProof { get; }

        Pointload NRk_c { get; }

        Pointload N0Rk_c { get; }

        Linear c1_ { get; }

        double k12 { get; }

        double Psi_ch_sV { get; }

        double Psi_ch_cV { get; }

        double Psi_ch_hV { get; }

        double Psi_ch_90V { get; }

        double Psi_reV { get; }

        Pointload VRk_c { get; }

        Pointload VRd_c { get; }

        double Beta_V_c { get; }

        double Beta_V_cp { get; }

        double Beta_V_sa { get; }

        /// <summary>
        /// Beta_V_sa and Beta_V_sc each come with _1 and _2 variants as separate values.
        /// </summary>
        double Beta_V_sa_1 { get; }

        double Beta_V_sa_2 { get; }

        double Beta_V_sc { get; }

        double Beta_V_sc_1 { get; }

        double Beta_V_sc_2 { get; }

        double GammaM_c { get; }

        double GammaM_cp { get; }

        double GammaM_sa { get; }

        double GammaM_sc { get; }

        Linear S_cr_V { get; }

        Linear C_cr_V { get; }

        Linear H_cr_V { get; }

        double K8 { get; }

        Linear c21 { get; }

        Linear c22 { get; }

        Distributedload fck_cyl { get; }

        Linear s { get; }

        Linear bch { get; }

        Linear h { get; }

        Linear hch { get; }

        /// <summary>
        /// SupplementaryReinforcement is the only settable member, so it can be assigned after the
        /// proof exists.
        /// </summary>
        ISupplementaryReinforcement SupplementaryReinforcement { get; set; }

        /// <summary>
        /// Three flags report whether edges c11, c21 and c22 are present, beside the c1_, c21 and
        /// c22 distances.
        /// </summary>
        bool HasEdgeC11 { get; }

        bool HasEdgeC21 { get; }

        bool HasEdgeC22 { get; }

        double Alpha_eq { get; }

        double Alpha_gap { get; }

        Pointload V0Rk_sa_eq { get; }

        Pointload V0Rk_sc_eq { get; }
    }
}
