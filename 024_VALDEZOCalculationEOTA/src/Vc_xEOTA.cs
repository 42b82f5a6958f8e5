/*
 * Holds the inputs and results of a Vc_x shear check under IVc_xEOTA. The constructor creates
 * every Linear, Pointload, Distributedload and Surface member, so they are never null on a new
 * instance. The scalar factors, the areas and Beta are plain settables that calculation code fills
 * in. IsSuccessful compares Beta strictly against ProgramProperties.MaxStressUtilization.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    class Vc_xEOTA : IVc_xEOTA
    {
        public Vc_xEOTA()
        {
            dx = Linear.Create();
            VaEd_x = Pointload.Create();
            V0Rkc_x = Pointload.Create();
            VRk_c_xx = Pointload.Create();
            VRd_c_xx = Pointload.Create();
            c1 = Linear.Create();
            c21 = Linear.Create();
            c22 = Linear.Create();
            da = Linear.Create();
            h = Linear.Create();
            ca2_red = Linear.Create();
            lf = Linear.Create();
            fck_cyl = Distributedload.Create();
            A0c_V_xx = Surface.Create();
            Ac_V_xx = Surface.Create();
            V0Rk_c_x_eq = Pointload.Create();
        }
        public Linear dx { get; private set; }
        /// <summary>
        /// Beta starts at 0.0, so an instance that is never filled in reports success whenever
        /// MaxStressUtilization is above zero.
        /// </summary>
        public double Beta { get; set; }
        public Pointload VaEd_x { get; private set; }
        public Linear c1{ get; }
        public Linear ca2_red {get; private set; }
        public Pointload V0Rkc_x {get; private set; }
        public Pointload VRk_c_xx {get; private set; }
        public Pointload VRd_c_xx {get; private set; }
        public Linear da{ get; }
        public Linear h{ get; }
        public Linear lf{ get; }
        public Distributedload fck_cyl{ get; }
        /// <summary>
        /// Both areas can be replaced through their public setters. Ac_V_DIV_A0c_V is stored on its
        /// own and not derived from them, so whoever sets the areas must set the ratio to match.
        /// </summary>
        public Surface A0c_V_xx {get; set; }
        public Surface Ac_V_xx {get; set; }
        public double Ac_V_DIV_A0c_V { get; set; }
        public double Psi_sV { get; set; }
        public double Psi_hV { get; set; }
        public double k9 { get; set; }
        public double GammaM_c { get; set; }
        public double Alfa_xx { get; set; }
        public double Beta_xx { get; set; }
        public double Psi_reV { get; set; }
        public double Alpha_eq
        {
            // Alpha_eq is always 1.0, while Alpha_gap is settable.
            get { return 1.0; }
        }
        public double Alpha_gap { get; set; }
        public bool IsSuccessful
        {
            get { return Beta < ProgramProperties.MaxStressUtilization; }
        }
        public Linear c21{ get; }
        public Linear c22{ get; }
        public Pointload V0Rk_c_x_eq{ get; }
    }
}
