/*
 * Computes a utilization for one shear check: Vcp is kcp times Ncb, Phi_x_Vcp scales that by
 * Phi_Vcp, and Beta divides Vua by Phi_x_Vcp for IsSuccessful. These values are recomputed on
 * every read, so kcp, Phi_Vcp and Ncb must be set before Beta is used.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using static VALDEZO.Contracts.ProgramProperties;

namespace VALDEZO.Calculation.ICC
{
    internal class VcpProof : IVcpICC
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VcpProof()
        {
            Nb = Pointload.Create();
            Ncb = Pointload.Create();
            Vua = Pointload.Create();

            // The Psi factors start at 1.0 so they are neutral until set, while kcp and Phi_Vcp
            // start at 0.
            Psi_cN = 1.0;
            Psi_coN = 1.0;
            Psi_cpN = 1.0;
            Psi_edN = 1.0;
            Psi_sV = 1.0;
        }

        /// <summary>
        /// Example: Vua 10, Ncb 20, kcp 2 and Phi_Vcp 0.5 give Vcp 40, Phi_x_Vcp 20 and Beta 0.5.
        /// If kcp or Phi_Vcp is still 0, the divisor is zero.
        /// </summary>
        public double Beta => Vua / Phi_x_Vcp;
        public Pointload Nb { get; private set; }
        public Pointload Ncb { get; private set; }
        public Pointload Vcp => this.kcp * this.Ncb;
        public double Phi_Vcp { get; internal set; }
        public Pointload Phi_x_Vcp => Phi_Vcp * this.Vcp;
        public Pointload Vua { get; private set; }
        public double Psi_cN { get; internal set; }
        public double Psi_coN { get; internal set; }
        public double Psi_cpN { get; internal set; }
        public double Psi_edN { get; internal set; }
        public double Psi_sV { get; internal set; }
        public double kcp { get; internal set; }
        public INcbICC NcbValues { get; internal set; }
        public bool IsSuccessful => this.Beta < ProgramProperties.MaxStressUtilization;
    }
}
