/*
 * Computes a per-anchor pry-out shear resistance as k8 times a reduced concrete tension resistance
 * NRkc. It compares each anchor's resistance with the summed longitudinal load spread over at most
 * three anchors, then writes the results into each anchor's Vcp_x proof. Proof sets s_cr_N itself
 * and leaves c_cr_N to Psi_eN and Psi_coN. Both fields are read back when the results are written,
 * so those helpers must run first. Spacing, side-edge and end-edge factors reduce the base value
 * N0Rk_c from N0Rk_c().
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.EOTA
{
    class VcpX_Core
    {
        Contracts.ValueKernels.IValueKernelEOTA valueKernel;
        Contracts.IApplicationService applicationService;

        private double s_cr_N, c_cr_N;
        public VcpX_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<Contracts.ValueKernels.IValueKernelEOTA>();
        }

        public void Proof(IRail rail, ICalculationModel model)
        {
            var pos = applicationService.GetService<IViewController>().Model as IPosition;

            double hef = rail.Properties.hef.mm;
            double Bch = rail.Properties.Bch[Linear.mm];



            // 1. Evaluate Load

            double C1N = -1, C2N = -1;
            // A very large value for an end edge that is not set makes Psi_coN return 1 for that
            // end.
            double HZA_E1 = 1.7976931348623156E+305;
            double HZA_E2 = 1.7976931348623156E+305;

            if (pos.Geometry.EdgeC11)
            {
                C1N = pos.Geometry.c11.mm;
            }
            if (pos.Geometry.EdgeC12)
            {
                C2N = pos.Geometry.c12.mm;
            }
            if (pos.Geometry.EdgeE1)
            {
                HZA_E1 = pos.Geometry.e1.mm;
            }
            if (pos.Geometry.EdgeE2)
            {
                HZA_E2 = pos.Geometry.e2.mm;
            }

            int numberOfValidAnchors = Math.Min(3, rail.Anchors.Count);

            // The sign of the per-anchor share is kept separately as the direction, and only its
            // magnitude is compared. For example, -9000 N on four anchors gives a share of 3000 N
            // with direction -1.
            double Load = model.Pointloads.Sum(n => n.Nxd.N) / numberOfValidAnchors;
            int LoadsXXDirectionSign = Math.Sign(Load);
            Load = Math.Abs(Load);

            // Returns without touching the proofs when the share is at most 1e-4 N. Unlike the
            // edge check elsewhere, no end edge has to be set.
            if (!(Math.Abs(Load) > 1e-4)) return;

            // For example, hef = 100 gives max(2·207.8, 300) = 415.6 mm, and hef = 180 gives 540
            // mm.
            s_cr_N = Math.Max(2 * ((2.8 - 1.3 * hef / 180) * hef), 3 * hef);

            // CALCULATION
            // INDIVIDUAL VALUES

            var rows = new List<double>();
            foreach (var anchor in rail.Anchors)
            {
                rows.Add(anchor.x[Linear.mm]);
            }
            // The spacing between the first two anchors is used for the whole rail, so the rail
            // needs at least two anchors here.
            double s = rows[1] - rows[0];

            var Psi_sN = new double[3];



            if (numberOfValidAnchors > 2)
            {
                // With three sharing anchors, an end anchor has neighbours at s and 2s, and a
                // middle anchor has neighbours at s on both sides. For example, s = 200 and s_cr_N
                // = 415.6 give 0.724 for an end anchor and 0.572 for a middle anchor.
                Psi_sN[0] = 1 / (1 + Math.Pow(1 - Math.Min(s, s_cr_N) / s_cr_N, 1.5) + Math.Pow(1 - Math.Min(2 * s, s_cr_N) / s_cr_N, 1.5));
                Psi_sN[1] = 1 / (1 + 2 * Math.Pow(1 - Math.Min(s, s_cr_N) / s_cr_N, 1.5));
            }
            else
            {
                // With one or two anchors, every anchor is an end anchor, so the middle factor of
                // 0 is never used.
                Psi_sN[0] = 1 / (1 + Math.Pow(1 - Math.Min(s, s_cr_N) / s_cr_N, 1.5));
                Psi_sN[1] = 0;
            }

            Psi_sN[2] = Psi_sN[0];

            var Psi_Sn_xx = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // The first and last anchors get the end factor, and all others get the middle
                // factor.
                Psi_Sn_xx[i] = i == 0 || i == rail.Anchors.Count - 1 ? Psi_sN[0] : Psi_sN[1];
            }


            double Psi_eN = this.Psi_eN(hef, C1N, C2N);

            var Psi_cN_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Each anchor's end-edge factor multiplies the factors for its distance to E1 and
                // its distance to E2.
                Psi_cN_x[i] = this.Psi_cN(hef, HZA_E1 + rail.Anchors[i].x[Linear.mm], HZA_E2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i].x[Linear.mm]);
            }


            // For ETACN the concrete setting itself is converted to the strength value. For other
            // codes it is looked up in the design code's concrete table.
            double fck_cyl = pos.Common.DesignCode == EDesignCode.ETACN
                ? Convert.ToDouble(pos.Material.Concrete)
                : this.applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode]
                .Concretes[pos.Material.Concrete].FckCyl[Distributedload.N_mm2];

            double N0Rk_c = this.N0Rk_c(fck_cyl, hef, pos.Material.CrackedConcrete, out double alpha_ch, out double k1);

            var NRkc_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                NRkc_x[i] = N0Rk_c * Psi_Sn_xx[i] * Psi_eN * Psi_cN_x[i];
            }

            double k8 = 2;

            var VRk_cp_x = new double[rail.Anchors.Count];
            var V0Rk_cp_x_eq = new double[rail.Anchors.Count];

            double Psi_reV = 1;

            // A factor of 0.5 applies only for seismic loading with annular gap impact turned on.
            double Psi_Ha_Zf = pos.Common.Loading.Loading == ELoading.Seismic && pos.Common.Loading.ImpactOfAnnularGap ? 0.50 : 1;

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                VRk_cp_x[i] = k8 * NRkc_x[i];
                if (pos.Common.Loading.Loading == ELoading.Seismic)
                {

                    // Under seismic loading, the value before the gap factor is kept as the _eq
                    // result.
                    V0Rk_cp_x_eq[i] = VRk_cp_x[i];
                    VRk_cp_x[i] *= Psi_reV * Psi_Ha_Zf;
                }
            }

            double GammaM_c = 1.5;

            var VRd_cp_x = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                VRd_cp_x[i] = VRk_cp_x[i] / GammaM_c;
            }

            var utilizationFactor = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Every anchor is checked against the same share, so the end and middle anchors
                // differ only through their resistance.
                utilizationFactor[i] = Load / VRd_cp_x[i];
            }


            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Vcp_xEOTA Vcp_x = new Vcp_xEOTA();
                (rail.Anchors[i].Proof as IAnchorProofEOTA).MaxProofs.Vcp_x = Vcp_x;
                Vcp_x.Beta = utilizationFactor[i];
                Vcp_x.k8 = k8;
                Vcp_x.N0Rk_c[Pointload.N] = N0Rk_c;
                Vcp_x.NRkc_x[Pointload.N] = NRkc_x[i];
                Vcp_x.Psi_cN_x = Psi_cN_x[i];
                Vcp_x.Psi_eN_x = Psi_eN;
                Vcp_x.Psi_sN_x = Psi_Sn_xx[i];
                Vcp_x.Psi_reV = Psi_reV;
                // This is the last value Psi_coN computed. Because it depends only on hef, it is
                // the same for every anchor.
                Vcp_x.c_cr_N[Linear.mm] = c_cr_N;
                Vcp_x.s_cr_N[Linear.mm] = s_cr_N;
                Vcp_x.VRk_cp_x[Pointload.N] = VRk_cp_x[i];
                Vcp_x.VRd_cp_x[Pointload.N] = VRd_cp_x[i];
                Vcp_x.VaEd_x[Pointload.N] = Load;
                Vcp_x.Vx_Direction = LoadsXXDirectionSign;
                Vcp_x.k8 = k8;
                Vcp_x.GammaM_c = GammaM_c;
                Vcp_x.c21[Linear.mm] = HZA_E1 + rail.Anchors[0].x[Linear.mm];
                Vcp_x.c22[Linear.mm] = HZA_E2 + rail.Properties.Length[Linear.mm] - rail.Anchors.Last().x[Linear.mm];
                Vcp_x.Alpha_gap = Psi_Ha_Zf;
                Vcp_x.V0Rk_cp_x_eq[Pointload.N] = V0Rk_cp_x_eq[i];
            }
        }

        /// <summary>
        /// Sets c_cr_N = max((2.8 − 1.3·hef/180)·hef, 1.5·hef). A negative (unset) distance or one
        /// beyond c_cr_N gives 1. For example, hef = 100 (c_cr_N = 207.8) and c2 = 100 give
        /// sqrt(0.481) ≈ 0.694.
        /// </summary>
        public double Psi_coN(double hef, double c2)
        {
            c_cr_N = Math.Max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef);

            if (c2 > c_cr_N || c2 < 0)
            {
                return 1;
            }

            return Math.Min(Math.Sqrt(c2 / c_cr_N), 1);
        }

        public double Psi_cN(double hef, double c21, double c22)
        {
            var Psi_coN_51 = this.Psi_coN(hef, c21);
            var Psi_coN_52 = this.Psi_coN(hef, c22);

            return Psi_coN_51 * Psi_coN_52;
        }

        /// <summary>
        /// An unset side edge (negative) is treated as c_cr_N, so only the nearer set edge reduces
        /// the factor. With neither edge set, the result is 1.
        /// </summary>
        public double Psi_eN(double hef, double c11, double c12)
        {
            c_cr_N = Math.Max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef);

            if (c11 < 0)
            {
                c11 = c_cr_N;
            }
            if (c12 < 0)
            {
                c12 = c_cr_N;
            }

            return Math.Min(Math.Sqrt(Math.Min(c11, c12) / c_cr_N), 1);
        }


        /// <summary>
        /// alpha_ch is (hef/180)^0.15 rounded to three places and capped at 1. k1 is 8.9 for
        /// cracked or 12.7 otherwise, times alpha_ch, rounded to one place. For example, hef = 100,
        /// cracked concrete and fck 30 give alpha_ch 0.916, k1 8.2, and 8.2·5.477·1000 ≈ 44911 N.
        /// </summary>
        public double N0Rk_c(double fck_cyl, double hef, ECrackedConcreteType crackedConcrete, out double alpha_ch, out double k1)
        {
            alpha_ch = Math.Min(1, Math.Round(Math.Pow(hef / 180, 0.15), 3));
            k1 = Math.Round((crackedConcrete == ECrackedConcreteType.Cracked ? 8.9 : 12.7) * alpha_ch, 1);

            return k1 * Math.Sqrt(fck_cyl) * Math.Pow(hef, 1.5);

        }
    }
}
