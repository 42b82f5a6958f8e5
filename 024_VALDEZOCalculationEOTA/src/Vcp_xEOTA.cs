/*
 * Holds the inputs and results of a Vcp_x check under IVcp_xEOTA. The constructor creates all
 * Linear and Pointload members. c_cr_N and s_cr_N have public setters, so the instances created
 * here may later be replaced. Psi factors, k8, GammaM_c, Alpha_gap, Vx_Direction and Beta are
 * filled in by calculation code. IsSuccessful compares Beta strictly against
 * ProgramProperties.MaxStressUtilization.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    class Vcp_xEOTA : IVcp_xEOTA
    {
        public Vcp_xEOTA()
        {
            dx = Linear.Create();
            VaEd_x = Pointload.Create();
            N0Rk_c = Pointload.Create();
            NRkc_x = Pointload.Create();
            VRk_cp_x = Pointload.Create();
            VRd_cp_x = Pointload.Create();
            c21 = Linear.Create();
            c22 = Linear.Create();
            c_cr_N = Linear.Create();
            s_cr_N = Linear.Create();
            V0Rk_cp_x_eq = Pointload.Create();
        }
        public Linear dx { get; private set; }
        /// <summary>
        /// Beta defaults to 0.0, so an unfilled proof counts as successful whenever the limit is
        /// positive.
        /// </summary>
        public double Beta { get; set; }
        public Pointload VaEd_x { get; private set; }
        public Pointload N0Rk_c { get; private set; }
        public Pointload NRkc_x { get; private set; }
        public double Psi_sN_x { get; set; }
        public double Psi_cN_x { get; set; }
        public double Psi_eN_x { get; set; }
        public double Psi_reV { get; set; }
        public double k8 { get; set; }
        public Pointload VRk_cp_x { get; private set; }
        public Pointload VRd_cp_x { get; private set; }
        public Linear c_cr_N { get; set; }
        public Linear s_cr_N { get; set; }
        public double GammaM_c { get; set; }
        public bool IsSuccessful
        {
            get { return Beta < ProgramProperties.MaxStressUtilization; }
        }
        public int Vx_Direction { get; set; }
        public double Alpha_eq
        {
            // Fixed at 1.0, matching Alpha_eq on the other x-shear proofs.
            get { return 1.0; }
        }
        public double Alpha_gap { get; set; }
        public Linear c21{ get; }
        public Linear c22{ get; }
        public Pointload V0Rk_cp_x_eq{ get; }

    }
}
