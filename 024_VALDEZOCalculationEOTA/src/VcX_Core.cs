/*
 * Computes, for each anchor of a rail, a concrete shear resistance against the rail's end edges
 * (e1/e2) under the summed longitudinal load Nxd, and writes the results into each anchor's Vc_x
 * proof. Proof runs one pass: an effective diameter and hef, then per-anchor reduced edge
 * distances C2, then resistance factors, design resistance, load distribution and utilization.
 * Every per-anchor array is indexed the same way as rail.Anchors. It returns early, writing
 * nothing, unless the load pushes toward an end edge that is actually set.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Linq;

namespace VALDEZO.Calculation.EOTA
{
    class VcX_Core
    {
        Contracts.ValueKernels.IValueKernelEOTA valueKernel;
        Contracts.IApplicationService applicationService;
        public VcX_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<Contracts.ValueKernels.IValueKernelEOTA>();
        }

        public void Proof(IRail rail, ICalculationModel model)
        {
            var pos = (applicationService.GetService<IViewController>().Model as IPosition);
            // The reinforcement factor depends only on the position's material, so one value
            // serves every anchor.
            double psi_reV = this.valueKernel.getPsi_reV(rail, pos.Material.ConcreteAllEdgeFailureType, pos.Material.CrackedConcrete);

            double d = 0;
            if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryI)
            {
                var width = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryI).Width[Linear.mm];
                var shaftDepth = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryI).ShaftDepth[Linear.mm];
                // Uses the diameter of a circle with the same second moment of area as the w × t
                // rectangle, d = (64·I/π)^0.25. For example, width 12 and shaftDepth 8 give I =
                // 512, and d ≈ 10.1 mm. Any other geometry type leaves d = 0.
                d = Math.Pow((width * Math.Pow(shaftDepth, 3) / 12) * 64 / Math.PI, 0.25);
            }
            else if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryR)
            {
                d = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryR).ShaftDiameter[Linear.mm];
            }
            else if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryB6)
            {
                d = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryB6).ShaftDiameter[Linear.mm];
            }

            var hef = rail.Properties.hef.mm;

            // For ETACN the concrete setting itself is converted to the strength value. For any
            // other code it is looked up in that code's concrete table.
            var fck_cyl = pos.Common.DesignCode == EDesignCode.ETACN
                ? Convert.ToDouble(pos.Material.Concrete)
                : this.applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode]
                .Concretes[pos.Material.Concrete].FckCyl[Distributedload.N_mm2];

            if (!rail.Name.Contains("HZA-R"))
            {
                // Caps hef at 8·d for every rail except HZA-R rails. For example, d = 10 limits
                // hef to 80 mm.
                hef = Math.Min(hef, 8 * d);
            }

            // A value of -1 marks a side edge that is not set. Later steps test for a negative
            // value to skip or neutralise that edge.
            double C11 = -1;
            double C12 = -1;

            var C21 = new double[rail.Anchors.Count];
            var C22 = new double[rail.Anchors.Count];
            var C2 = new double[rail.Anchors.Count];

            if (pos.Geometry.EdgeC11)
            {
                C11 = pos.Geometry.c11.mm;
            }
            if (pos.Geometry.EdgeC12)
            {
                C12 = pos.Geometry.c12.mm;
            }
            // A very large value stands in for an end edge that is not set, so the distance to it
            // never controls.
            double HZA_E1 = 1.7976931348623156E+305, HZA_E2 = 1.7976931348623156E+305;
            double Nxd = model.Pointloads.Sum(n => n.Nxd.kN);
            // Continues only when the load is negative with edge E1 set, or positive with edge E2
            // set. A zero load or a load toward an open end leaves the anchors' proofs untouched.
            if (!(Nxd < 0 && pos.Geometry.EdgeE1) && !(Nxd > 0 && pos.Geometry.EdgeE2)) return;

            if (pos.Geometry.EdgeE1)
                HZA_E1 = pos.Geometry.e1.mm;

            if (pos.Geometry.EdgeE2)
                HZA_E2 = pos.Geometry.e2.mm;

            // smax takes the smaller of hef and 12·d. Outside HZA-R rails, hef is already capped
            // at 8·d, so smax equals hef there.
            double smax = Math.Min(hef, 12 * d);
            double Alpha_xx = pos.Material.CrackedConcrete == ECrackedConcreteType.Cracked ? 1.7 : 2.4;
            double h = pos.Geometry.ComponentThickness.mm;

            bool fullEdgeE1 = Nxd < 0 && pos.Geometry.EdgeE1;
            bool fullEdgeE2 = Nxd > 0 && pos.Geometry.EdgeE2;

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // C21 is the distance to edge E1, which is e1 plus the anchor's x. C22 is the
                // distance to edge E2, which is e2 plus the rail length minus x.
                C21[i] = HZA_E1 + rail.Anchors[i].x[Linear.mm];
                C22[i] = HZA_E2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i].x[Linear.mm];

                if (fullEdgeE1)
                {
                    // Reduces the edge distance only when both side edges and the thickness h are
                    // all below 1.5·C21. For example, with C21 = 300, C11 = 150, C12 = 200 and h =
                    // 250, C2 = min(300, max(100, 133.3, 166.7)) = 166.7.
                    if (pos.Geometry.EdgeC11 && C11 < 1.5 * C21[i] && pos.Geometry.EdgeC12 && C12 < 1.5 * C21[i] && h < 1.5 * C21[i])
                    {
                        C2[i] = Math.Min(C21[i], Math.Max(Math.Max(C11 / 1.5, C12 / 1.5), h / 1.5));
                    }
                    else
                    {
                        C2[i] = C21[i];
                    }
                }
                else if (fullEdgeE2)
                {
                    if (pos.Geometry.EdgeC11 && C11 < 1.5 * C22[i] && pos.Geometry.EdgeC12 && C12 < 1.5 * C22[i] && h < 1.5 * C22[i])
                    {
                        C2[i] = Math.Min(C22[i], Math.Max(Math.Max(C11 / 1.5, C12 / 1.5), h / 1.5));
                    }
                    else
                    {
                        C2[i] = C22[i];
                    }
                }
            }

            double[] VividRk = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                double alpha_ch = 0.1 * Math.Pow(smax / C2[i], 0.5);
                double beta_ch = 0.1 * Math.Pow(d / C2[i], 0.2);
                // This per-anchor base resistance uses exponents alpha and beta that both depend
                // on that anchor's C2. For this reason it is not computed once for the whole rail.
                VividRk[i] = Alpha_xx * Math.Pow(d, alpha_ch) * Math.Pow(smax, beta_ch) * Math.Sqrt(fck_cyl) * Math.Pow(C2[i], 1.5);
            }

            double[] A0c_V = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // A0c is the reference area 4.5·C2².
                A0c_V[i] = 4.5 * Math.Pow(C2[i], 2);
            }

            double[] A1cp_v = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Each side width is capped at 1.5·C2, and a missing side edge counts as the full
                // 1.5·C2. For example, C2 = 100, C11 unset, C12 = 80 and h = 120 give (150 +
                // 80)·120 = 27600 against A0c = 45000, a ratio of 0.613.
                double cMax = C11 < 0 ? 1.5 * C2[i] : Math.Min(C11, 1.5 * C2[i]);
                double cMin = C12 < 0 ? 1.5 * C2[i] : Math.Min(C12, 1.5 * C2[i]);
                A1cp_v[i] = (cMax + cMin) * Math.Min(h, 1.5 * C2[i]);
            }

            double[] Ac_V_DIV_A0c_V = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Ac_V_DIV_A0c_V[i] = A1cp_v[i] / A0c_V[i];
            }

            double[] Psi_sV = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // The factor is 1 when neither side edge is set, or when the nearer side is at
                // least 1.5·C2, with a small tolerance. Otherwise the factor scales with the side
                // edge that is set, for example 0.7 + 0.3·80/150 = 0.86.
                if (C11 < 0 && C12 < 0 || Math.Min(C11, C12) >= 1.5 * C2[i] - 0.00001)
                {
                    Psi_sV[i] = 1;
                }
                else if (C11 >= 0 && C12 >= 0)
                {
                    Psi_sV[i] = 0.7 + 0.3 * Math.Min(C11, C12) / (1.5 * C2[i]);
                }
                else if (C11 >= 0)
                {
                    Psi_sV[i] = 0.7 + 0.3 * C11 / (1.5 * C2[i]);
                }
                else if (C12 >= 0)
                {
                    Psi_sV[i] = 0.7 + 0.3 * C12 / (1.5 * C2[i]);
                }
            }

            double[] Psi_hV = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // The factor never goes below 1. For example, C2 = 100 and h = 120 give sqrt(1.25)
                // ≈ 1.118.
                Psi_hV[i] = Math.Max(1, Math.Sqrt(1.5 * C2[i] / h));
            }

            var VRd_c_xx0 = new double[rail.Anchors.Count];
            var VRd_c_xx_eq = new double[rail.Anchors.Count];
            // The eccentricity factor is fixed at 1 and is only applied on the seismic path.
            double Psi_ecV = 1;
            // A factor of 0.5 applies only for seismic loading with annular gap impact turned on.
            double Alpha_gap = pos.Common.Loading.Loading == ELoading.Seismic && pos.Common.Loading.ImpactOfAnnularGap ? 0.50 : 1;
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                VRd_c_xx0[i] = VividRk[i] * Ac_V_DIV_A0c_V[i] * Psi_sV[i] * Psi_hV[i] * psi_reV;
                // Under seismic loading, the value before the gap factor is kept as the _eq
                // result. For any other loading, VRd_c_xx_eq stays 0.
                if (pos.Common.Loading.Loading == ELoading.Seismic)
                {
                    VRd_c_xx_eq[i] = VRd_c_xx0[i];
                    VRd_c_xx0[i] *= Psi_ecV * Alpha_gap;
                }
            }

            // This partial safety factor turns the characteristic resistance into the design
            // resistance.
            double gammaM_c = 1.5;
            double[] VResistCalc = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                VResistCalc[i] = VRd_c_xx0[i] / gammaM_c;
            }

            // At most three anchors share the load. The per-anchor share is |ΣNxd| in N divided by
            // that count. For example, -9000 N on four anchors gives 3000 N per share.
            int numberOfValidAnchors = Math.Min(3, rail.Anchors.Count);

            double absoluteForces = Math.Abs(model.Pointloads.Sum(n => n.Nxd.N) / numberOfValidAnchors);

            var loadsOnFixings = new double[rail.Anchors.Count];
            switch (pos.Common.Loading.LoadsOnAnchors)
            {
                // The entire load (count × share = |ΣNxd|) goes to the first anchor when E1 is
                // loaded, and to the last anchor otherwise. All other anchors get 0 load and 0
                // utilization.
                case ELoadsOnAnchors.acc_CENTR17080:
                    if (fullEdgeE1)
                    {
                        loadsOnFixings[0] = numberOfValidAnchors * absoluteForces;
                    }
                    else
                    {
                        loadsOnFixings[rail.Anchors.Count - 1] = numberOfValidAnchors * absoluteForces;
                    }
                    break;
                case ELoadsOnAnchors.acc_fibBulletin58:
                    for (int i = 0; i < rail.Anchors.Count; i++)
                    {
                        // Anchor i receives min(i + 1, count) shares toward E1, or min(count − i,
                        // count) shares toward E2. For example, four anchors with 3000 N shares
                        // toward E1 get 3000, 6000, 9000 and 9000.
                        var disesToTake = Math.Min(fullEdgeE1 ? (i + 1) : rail.Anchors.Count - i, numberOfValidAnchors);
                        loadsOnFixings[i] = disesToTake * absoluteForces;
                    }
                    break;
                default:
                    // Any other load distribution setting stops the calculation with an exception.
                    throw new NotSupportedException();
            }

            var utilizationFactor = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Utilization is the assigned load divided by the design resistance, so a value
                // above 1 means that anchor's load exceeds its resistance.
                utilizationFactor[i] = loadsOnFixings[i] / VResistCalc[i];
            }

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Each run creates a new result object and replaces the anchor's previous Vc_x.
                Vc_xEOTA Vc_x = new Vc_xEOTA();
                (rail.Anchors[i].Proof as IAnchorProofEOTA).MaxProofs.Vc_x = Vc_x;

                Vc_x.Beta = utilizationFactor[i];
                Vc_x.k9 = Alpha_xx;

                Vc_x.V0Rkc_x[Pointload.N] = VividRk[i];
                Vc_x.VRk_c_xx[Pointload.N] = VRd_c_xx0[i];
                Vc_x.VRd_c_xx[Pointload.N] = VResistCalc[i];
                Vc_x.Psi_sV = Psi_sV[i];
                Vc_x.Psi_hV = Psi_hV[i];
                Vc_x.Psi_reV = psi_reV;
                Vc_x.VaEd_x[Pointload.N] = loadsOnFixings[i];
                Vc_x.A0c_V_xx[Surface.mm2] = A0c_V[i];
                Vc_x.Ac_V_xx[Surface.mm2] = A1cp_v[i];
                Vc_x.Ac_V_DIV_A0c_V = Ac_V_DIV_A0c_V[i];
                Vc_x.ca2_red[Linear.mm] = C2[i];
                Vc_x.GammaM_c = gammaM_c;
                // Alfa_xx and Beta_xx repeat the same formulas used in the resistance loop, for
                // this anchor's C2.
                Vc_x.Alfa_xx = 0.1 * Math.Pow(smax / C2[i], 0.5);
                Vc_x.Beta_xx = 0.1 * Math.Pow(d / C2[i], 0.2);
                // Both c1 and ca2_red receive the reduced distance C2.
                Vc_x.c1[Linear.mm] = C2[i];
                // c21 and c22 are the rail-end distances of the first and last anchors, so every
                // anchor receives the same pair, not its own C21/C22.
                Vc_x.c21[Linear.mm] = HZA_E1 + rail.Anchors[0].x[Linear.mm];
                Vc_x.c22[Linear.mm] = HZA_E2 + rail.Properties.Length[Linear.mm] - rail.Anchors.Last().x[Linear.mm];
                Vc_x.h[Linear.mm] = h;
                Vc_x.da[Linear.mm] = d;
                // lf is reported as smax.
                Vc_x.lf[Linear.mm] = smax;
                Vc_x.fck_cyl[Distributedload.N_mm2] = fck_cyl;
                Vc_x.Alpha_gap = Alpha_gap;
                Vc_x.V0Rk_c_x_eq[Pointload.N] = VRd_c_xx_eq[i];
            }
        }
    }
}
