/*
 * Computes the concrete pryout check for shear along the rail (x-direction) and stores one result
 * per anchor. Proof reads concrete and edge data from the current position and splits the summed
 * x-load over at most three anchors. It builds each anchor's resistance from a basic breakout
 * value times spacing, edge, end-distance, cracking and splitting factors, then applies kcp and
 * 0.7. Psi_edN and Psi_coN set the shared c_cr_N field as a side effect, so Proof calls them
 * before it reads c_cr_N for psi_cpN and for the stored result.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.ICC
{
    /// <summary>Internal class for Proof Evaluation in case of Concrete pryout failure.</summary>
    internal class VcpX_Core
    {
        /// <summary>
        /// Critical spacing and edge distance in mm; c_cr_N stays 0 until Psi_edN or Psi_coN has
        /// run.
        /// </summary>
        private double s_cr_N, c_cr_N;
        private IValueKernelICC valueKernel;
        private IApplicationService applicationService;

        public VcpX_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            // Kernel that supplies the embedment depth hef and the kcp factor used below.
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
        }

        public void Proof(IRail rail, ICalculationModel model)
        {
            // Material and geometry come from the view controller's current model, not from the
            // rail.
            IPosition p = applicationService.GetService<IViewController>().Model as IPosition;

            // Concrete compressive strength, converted from psi to N/mm²
            double fb = Convert.ToDouble(p.Material.Concrete) * 0.006895;
            double hef = valueKernel.getHef(rail, rail.Properties.Material)[Linear.mm];
            double sp = rail.Properties.Bch[Linear.mm];

            // Edge distances; -1 resp. a very large value means non-existent edge
            double k11 = -1.0, k12 = -1.0, h1 = 1.7976931348623156e+305, h2 = 1.7976931348623156e+305;

            if (p.Geometry.EdgeC11)
                k11 = p.Geometry.c11[Linear.mm];

            if (p.Geometry.EdgeC12)
                k12 = p.Geometry.c12[Linear.mm];

            if (p.Geometry.EdgeE1)
                h1 = p.Geometry.e1[Linear.mm];

            if (p.Geometry.EdgeE2)
                h2 = p.Geometry.e2[Linear.mm];

            // Load divisor: the x-load is shared by at most three anchors, e.g. a rail with five
            // anchors still gives nan = 3.
            int nan = Math.Min(3, rail.Anchors.Count);

            // Rail load 
            double Nxd = Math.Abs(model.Pointloads.Sum(n => n.Nxd[Pointload.N])) / nan;

            // With a negligible x-load Proof returns before any anchor gets a new Vcp_x result, so
            // earlier results stay in place.
            if (Math.Abs(Nxd) <= 0.0001) return;


            #region Factors
            // Size factor rounded to two decimals, e.g. hef = 180 gives 1.0 and hef = 100 gives
            // (0.556)^0.15 ≈ 0.92.
            double psi_reN = Math.Round(Math.Pow((hef / 180), 0.15), 2);
            double psi_ecN = p.Material.ConcreteWeight == EConcreteWeight.Normal ? 1.0 : p.Material.ModificationFactorLambda;
            // Basic breakout value in N, with fb in N/mm² and hef in mm.
            double Nb = 10.0 * psi_ecN * psi_reN * Math.Sqrt(fb) * Math.Pow(hef, 1.5);

            // s_cr_N for single anchor without edge distances
            s_cr_N = Math.Max(2 * (2.8 - 1.3 * hef / 180) * hef, 3 * hef);

            List<double> x_load = new List<double>();
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                x_load.Add(rail.Anchors[i].x[Linear.mm]);
            }
            // Spacing comes only from the first two anchors' x positions, so Proof needs at least
            // two anchors and uses one spacing for the whole rail.
            double s = x_load[1] - x_load[0];

            double[] psi_sN = new double[3];
            // Example with s = 100 and s_cr_N = 400: (1 - 0.25)^1.5 ≈ 0.65 and (1 - 0.5)^1.5 ≈
            // 0.35, so an end anchor gets 1/2.0 ≈ 0.50 and a middle anchor 1/2.3 ≈ 0.43.
            if (nan > 2)
            {
                psi_sN[0] = 1 / (1 + Math.Pow(1 - Math.Min(s, s_cr_N) / s_cr_N, 1.5)
                    + Math.Pow(1 - Math.Min(2 * s, s_cr_N) / s_cr_N, 1.5));
                psi_sN[1] = 1 / (1 + 2 * Math.Pow(1 - Math.Min(s, s_cr_N) / s_cr_N, 1.5));
            }
            else
            {
                psi_sN[0] = 1 / (1 + Math.Pow(1 - Math.Min(s, s_cr_N) / s_cr_N, 1.5));
                psi_sN[1] = 0;
            }
            psi_sN[2] = psi_sN[0];

            double[] edge_sN = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // End anchors take psi_sN[0] and inner anchors psi_sN[1]; with two anchors both
                // are ends, so the zero in psi_sN[1] is never read.
                if (i == 0 || i == rail.Anchors.Count - 1)
                    edge_sN[i] = psi_sN[0];
                else
                    edge_sN[i] = psi_sN[1];
            }

            // This first call sets c_cr_N; a missing side edge (-1) is replaced by c_cr_N and so
            // contributes a factor of 1.
            double psi_edN = Psi_edN(hef, k11, k12);

            double[] psi_coN = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // The two distances run from the anchor to each rail-end edge: e1 plus x, and e2
                // plus the rest of the rail length; a missing edge gives a huge distance and a
                // factor of 1.
                psi_coN[i] = Psi_coN(hef, h1 + rail.Anchors[i].x[Linear.mm], h2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i].x[Linear.mm]);
            }


            double psi_crN = 1.0;
            // Any other concrete type keeps the 1.0 set above.
            switch (p.Material.CrackedConcrete)
            {
                case ECrackedConcreteType.Cracked:
                    psi_crN = 1.0;
                    break;
                case ECrackedConcreteType.NonCracked:
                    psi_crN = 1.25;
                    break;
            }
            double She_crN = 3 * hef;

            double psi_cpN = 1.0;
            if (p.Material.CrackedConcrete == ECrackedConcreteType.NonCracked)
            {
                // Missing side edges (-1) are swapped for the large value so they cannot become
                // the minimum distance.
                double k11hlp = k11 < 0.0 ? 1.7976931348623156e+305 : k11;
                double k12hlp = k12 < 0.0 ? 1.7976931348623156e+305 : k12;
                // Example with hef = 100: She_crN = 300 and c_cr_N ≈ 207.8, so psi_cpN is at least
                // 0.69 and reaches 1 once every edge is 300 mm or more.
                psi_cpN = Math.Min(1.0, Math.Max(c_cr_N / She_crN, Math.Min(Math.Min(Math.Min(k11hlp, k12hlp), h1), h2) / She_crN));
            }

            double[] Vcp_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Vcp_x[i] = Nb * edge_sN[i] * psi_edN * psi_coN[i] * psi_crN * psi_cpN;
            }
            #endregion

            // Factor of anchor group action
            double kcp = valueKernel.getKp(rail.Profile.Name, rail.Properties.Material);

            double[] Phi_x_Vcp_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Phi_x_Vcp_x[i] = kcp * Vcp_x[i];
            }

            // Safety factor Phi = 0.7 for concrete failure
            double Phi_N = 0.7;
            double[] Phi_Vcp_x_N_safety = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Phi_Vcp_x_N_safety[i] = Phi_N * Phi_x_Vcp_x[i];
            }

            // Beta
            double[] betaN = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Beta = Nxd / (0.7 · kcp · Vcp_x[i]); a value of 1 means the design resistance is
                // fully used.
                betaN[i] = Nxd / Phi_Vcp_x_N_safety[i];
            }

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // A fresh result object replaces the anchor's previous Vcp_x; the cast expects the
                // anchor proof to implement IAnchorProofICC.
                Vcp_xICC maxproofs = new Vcp_xICC();
                (rail.Anchors[i].Proof as IAnchorProofICC).MaxProofs.Vcp_x = maxproofs;

                maxproofs.Beta = betaN[i];

                maxproofs.kcp = kcp;
                maxproofs.Nb[Pointload.N] = Nb;
                // Ncb_x holds the resistance before kcp, while Vcp_x below holds it after kcp.
                maxproofs.Ncb_x[Pointload.N] = Vcp_x[i];
                maxproofs.Phi_cN = Phi_N;
                maxproofs.Phi_x_Vcp_x[Pointload.N] = Phi_Vcp_x_N_safety[i];
                maxproofs.Psi_coN_x = psi_coN[i];
                maxproofs.Psi_edN_x = psi_edN;
                maxproofs.Psi_sN_x = edge_sN[i];
                maxproofs.Psi_cN = psi_crN;
                maxproofs.Psi_cpN = psi_cpN;
                maxproofs.c_cr_N[Linear.mm] = c_cr_N;
                maxproofs.s_cr_N[Linear.mm] = s_cr_N;
                maxproofs.Vcp_x[Pointload.N] = Phi_x_Vcp_x[i];
                maxproofs.Vua_x[Pointload.N] = Nxd;
            }
        }


        /// <summary>Influence of cr/cr,N on N under shear edge load</summary>
        /// <param name="c2">Smallest edge distance</param>
        public double Psi_coN(double hef, double c2)
        {
            // Example: hef = 100 gives max(2.078 · 100, 150) ≈ 207.8 mm.
            c_cr_N = Math.Max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef);
            // Distances beyond c_cr_N and negative distances give no reduction.
            if (c2 > c_cr_N || c2 < 0) return 1;

            // Example: c2 = 100 with c_cr_N ≈ 207.8 gives sqrt(0.481) ≈ 0.69.
            return Math.Min(Math.Sqrt(c2 / c_cr_N), 1.0);
        }

        /// <summary>Influence of cr/cr,N on N under shear edge load</summary>
        /// <param name="c21">Smallest distance corner 1</param>
        /// <param name="c22">Smallest distance corner 2</param>
        public double Psi_coN(double hef, double c21, double c22)
        {
            // Both rail ends reduce independently, so their factors multiply, e.g. 0.69 · 1 =
            // 0.69.
            double Psi_A = Psi_coN(hef, c21);
            double Psi_B = Psi_coN(hef, c22);
            return (Psi_A * Psi_B);
        }

        /// <summary>Influence of edges on the characteristic breakout resistance</summary>
        /// <param name="c11">Distance inner anchor to edge 1</param>
        /// <param name="c12">Distance inner anchor to edge 2</param>
        public double Psi_edN(double hef, double c11, double c12)
        {
            c_cr_N = Math.Max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef);
            // Negative values mark a missing edge and are set to c_cr_N, which yields a factor of
            // 1.
            if (c11 < 0) c11 = c_cr_N;
            if (c12 < 0) c12 = c_cr_N;
            // Only the closer of the two side edges counts.
            return Math.Min(Math.Sqrt(Math.Min(c11, c12) / c_cr_N), 1.0);
        }
    }
}
