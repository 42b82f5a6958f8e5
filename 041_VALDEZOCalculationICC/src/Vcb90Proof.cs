/*
 * Holds the values of one load-versus-resistance check and derives its result from them: Beta
 * divides Vua by Phi_x_Vcb90, which is Phi_Vcb times Vcb90. Both are recomputed on every read, so
 * they follow later changes to the inputs. IsSuccessful passes only while Beta stays strictly
 * below ProgramProperties.MaxStressUtilization.
 */
using VALDEZO.Contracts;

using SellaVia.Measurement;

namespace VALDEZO.Calculation.ICC
{
    internal class Vcb90Proof : IVcb90ICC
    {
        public double Beta => Vua / Phi_x_Vcb90;
        public double Lambda_Vcb { get; internal set; }
        public double Phi_Vcb { get; internal set; }
        public Pointload Phi_x_Vcb90 => (Phi_Vcb * Vcb90);
        public double Psi_cV { get; internal set; }
        public double Psi_coV { get; internal set; }
        public double Psi_hV { get; internal set; }
        public Pointload Vcb90 { get; private set; }
        public Pointload Vb { get; private set; }
        public Pointload Vua { get; private set; }

        public Linear C_cr_V { get; internal set; }
        public Linear S_cr_V { get; internal set; }
        public Linear h_cr_V { get; private set; }

        public double Psi_sV { get; private set; }

        public Linear ca2 { get; private set; }

        public Vcb90Proof()
        {
            Vua = Pointload.Create();

            Vcb90 = Pointload.Create();
            Vb = Pointload.Create();

            C_cr_V = Linear.Create();
            S_cr_V = Linear.Create();
            h_cr_V = Linear.Create();
            ca2 = Linear.Create();

            // Within this class Psi_sV is only set here, so it reads 1 unless changed elsewhere.
            Psi_sV = 1;
        }

        public bool IsSuccessful => Beta < ProgramProperties.MaxStressUtilization;
    }
}
