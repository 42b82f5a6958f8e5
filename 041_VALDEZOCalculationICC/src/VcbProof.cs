/*
 * Holds the inputs of a load-versus-resistance check and derives Beta as Vua divided by Phi_Vcb
 * times Vcb, recomputed on every read. The constructor creates empty quantities for loads and
 * distances, while the factors stay at 0 until set, so Beta has no useful value before Phi_Vcb and
 * Vcb are filled. IsSuccessful requires Beta strictly below MaxStressUtilization.
 */
using VALDEZO.Contracts;

using SellaVia.Measurement;

namespace VALDEZO.Calculation.ICC
{
    internal class VcbProof : IVcbICC
    {
        public double Beta => Vua / Phi_x_Vcb;
        public double Lambda_Vcb { get; internal set; }
        public double Phi_Vcb { get; internal set; }
        public Pointload Phi_x_Vcb => (Phi_Vcb * Vcb);
        public double Psi_cV { get; internal set; }
        public double Psi_coV { get; internal set; }
        public double Psi_hV { get; internal set; }
        public double Psi_sV { get; internal set; }
        public Pointload Vcb { get; private set; }
        public Pointload Vb { get; private set; }
        public Pointload Vua { get; private set; }
        public Linear C_cr_V { get; private set; }
        public Linear S_cr_V { get; private set; }
        public Linear h_cr_V { get; private set; }

        public VcbProof()
        {
            Vua = Pointload.Create();

            Vcb = Pointload.Create();
            Vb = Pointload.Create();

            C_cr_V = Linear.Create();
            S_cr_V = Linear.Create();
            h_cr_V = Linear.Create();
        }

        public bool IsSuccessful => Beta < ProgramProperties.MaxStressUtilization;
    }
}
