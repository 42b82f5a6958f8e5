/*
 * Declares the read-only results of an EOTA shear proof in the x direction at 90: Surface areas,
 * Linear geometry, Pointload resistances, Psi_ and other double factors, and equivalent values.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVc90_xEOTA : IProof, IAnchorProofMaxEffect
    {
        /// <summary>
        /// Beta is the only settable member here; every other value is read-only.
        /// </summary>
        double Beta { get; set; }
        Pointload VaEd_x { get; }
        Surface Acv90 { get; }
        Surface A0cv90 { get; }
        Linear c1_red { get; }
        Pointload V0Rkc_x90 { get; }
        Pointload VRkc_x90 { get; }
        Pointload VRdc_x90 { get; }
        double Psi_sv90 { get; }
        /// <summary>
        /// The Psi_ members are bare doubles, kept apart from the Surface values Acv90 and A0cv90.
        /// </summary>
        double Psi_AV { get; }
        double Psi_hV90 { get; }
        double Psi_ecV { get; }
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
        /// <summary>
        /// Alpha_eq and Alpha_gap are doubles listed next to the Pointload V0Rkc_x90_eq.
        /// </summary>
        double Alpha_eq { get; }
        double Alpha_gap { get; }
        Pointload V0Rkc_x90_eq { get; }

    }
}
