/*
 * Declares the read-only results of an EOTA shear proof in the x direction: Pointload resistances,
 * Surface areas and their ratio, Linear geometry, double factors and equivalent values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVc_xEOTA : IProof, IAnchorProofMaxEffect
    {
        /// <summary>
        /// Here Beta is read-only, unlike in IVc90_xEOTA, where it can be set.
        /// </summary>
        double Beta { get; }
        Pointload VaEd_x { get; }
        Linear ca2_red { get; }
        Pointload V0Rkc_x { get; }
        Pointload VRk_c_xx { get; }
        Pointload VRd_c_xx { get; }
        Surface A0c_V_xx { get; }
        Surface Ac_V_xx { get; }
        /// <summary>
        /// Ac_V_DIV_A0c_V is a double exposed beside the two Surface values whose names it
        /// combines.
        /// </summary>
        double Ac_V_DIV_A0c_V { get; }
        double Psi_sV { get; }
        double Psi_hV { get; }
        double Psi_reV { get; }
        double k9 { get; }
        double GammaM_c { get; }
        Linear c1 { get; }
        Linear c21 { get; }
        Linear c22 { get; }
        Linear da { get; }
        Linear h { get; }
        Linear lf { get; }
        double Alfa_xx { get; }
        double Beta_xx { get; }
        Distributedload fck_cyl { get; }
        double Alpha_eq { get; }
        double Alpha_gap { get; }
        Pointload V0Rk_c_x_eq { get; }
    }
}
