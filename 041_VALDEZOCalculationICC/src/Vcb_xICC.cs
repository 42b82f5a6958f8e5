/*
 * Holds the inputs and results of one shear check: the constructor creates the measurement
 * objects, callers fill in the factors and Beta, and IsSuccessful reads only Beta.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using static VALDEZO.Contracts.ProgramProperties;

namespace VALDEZO.Calculation.ICC
{
    internal class Vcb_xICC : IVcb_xICC
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Vcb_xICC()
        {
            // Each measurement object is created here, so the getter-only properties are never
            // null after construction.
            dx = Linear.Create();
            ca2_red = Linear.Create();
            Vb_x = Pointload.Create();

            AVco = Surface.Create();
            AVc = Surface.Create();

            Vcb_x = Pointload.Create();
            Phi_cV_x_Vcb_x = Pointload.Create();
            Vua_x = Pointload.Create();
        }
        public Linear dx { get; private set; }
        public double Beta { get; set; }
        public Linear ca2_red { get; }
        public Pointload Vb_x { get; }
        public Surface AVco { get; }
        public Surface AVc { get; }
        public double AVc_Div_AVco { get; set; }
        /// <summary>
        /// Starts at 1.0 so it leaves a product unchanged until set; the other double factors start
        /// at 0.
        /// </summary>
        public double Psi_ecV { get; set; } = 1.0;
        public double Psi_edV { get; set; }
        public double Psi_cV { get; set; }
        public double Psi_hV { get; set; }
        public Pointload Vcb_x { get; set; }
        public double Phi_cV { get; set; }
        public Pointload Phi_cV_x_Vcb_x { get; }
        public Pointload Vua_x { get; }
        /// <summary>
        /// The comparison is strict, so a Beta exactly equal to MaxStressUtilization fails.
        /// </summary>
        public bool IsSuccessful => this.Beta < ProgramProperties.MaxStressUtilization;
    }
}
