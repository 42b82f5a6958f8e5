/*
 * Holds the values of one per-anchor breakout check along the rail: distances, areas, reduction
 * factors, basic and reduced resistances, the load share and the utilization Beta. The
 * unit-bearing quantities are created empty in the constructor. Those without a setter can only be
 * filled through the objects themselves, while Beta and the factors are plain settable numbers.
 */
using VALDEZO.Contracts;

using SellaVia.Measurement;

namespace VALDEZO.Calculation.ICC
{
    internal class Vcb_x1ICC : IVcb_x1ICC
    {
        // Settings
        public Linear dx { get; private set; }

        // Ergebnis ermitteln
        public double Beta { get; set; }

        public Pointload Vua_x { get; }

        // Randbedingungen
        public Linear ca1_red { get; }

        /// <summary>
        /// Starts at 1, unlike the other factors, which start at 0.
        /// </summary>
        public double Psi_ecV { get; set; } = 1;




        // Bemessungswert der Betonausbruchtragfähigkeit A.5.2.3-B < ETA 001-0015-2019-05-29 > 8.5.2.3 B
        public Pointload Vb_x1 { get; }

        public Surface AVco_x1 { get; }

        public Surface AVc_x1 { get; }

        public double Psi_edV { get; set; }

        public double Psi_cV { get; set; }

        public double Psi_hV { get; set; }

        public Pointload Vcb_x1 { get; }

        public double Phi_cV { get; set; }

        public Pointload Phi_cV_x_Vcb_x1 { get; set; }

        public Vcb_x1ICC()
        {
            dx = Linear.Create();
            ca1_red = Linear.Create();
            Vb_x1 = Pointload.Create();
            AVco_x1 = Surface.Create();
            AVc_x1 = Surface.Create();
            Vcb_x1 = Pointload.Create();
            Phi_cV_x_Vcb_x1 = Pointload.Create();
            Vua_x = Pointload.Create();
        }
        /// <summary>
        /// Beta is not computed here, and the check passes only while Beta is strictly below
        /// MaxStressUtilization.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                return (this.Beta < ProgramProperties.MaxStressUtilization);
            }
        }
    }
}
