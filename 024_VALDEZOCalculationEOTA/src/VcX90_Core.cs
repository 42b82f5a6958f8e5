/*
 * Computes concrete edge shear failure perpendicular to the edge for each anchor of a rail, and
 * stores the results on each anchor's proof. The constructor resolves an EOTA value kernel once.
 * Proof reads the current position from the view controller and derives an equivalent shaft
 * diameter, edge distances and concrete strength. Only when there is shear and a C11 or C12 edge
 * does it build overlapping groups of neighbouring anchors and give each group a capacity. Each
 * group's capacity is split over its anchors, and each anchor keeps its smallest nonzero share,
 * divided by a fixed factor of 1.5.
 */
namespace VALDEZO.Calculation.EOTA
{
    using VALDEZO.Contracts;
    using VALDEZO.Contracts.ValueKernels;
    using System.Linq;
    using System;
    using SellaVia.Math;
    using SellaVia.Measurement;

    internal class VcX90_Core
    {
        /// <summary>
        /// Supplies the psi_reV factor used in every group capacity.
        /// </summary>
        IValueKernelEOTA valueKernel;
        IApplicationService applicationService;
        public VcX90_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            // Resolved once here, so Proof needs no lookup for the kernel.
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>();
        }

        #region Proof

        //计算
        public void Proof(IRail rail, ICalculationModel model)
        {
            //取得当前基础
            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;
            //取得psi_re_V
            double psi_reV = valueKernel.getPsi_reV(rail, position.Material.ConcreteAllEdgeFailureType, position.Material.CrackedConcrete);

            // Equivalent shaft diameter; it stays 0 for any geometry type not matched below.
            double k12 = 0;
            if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryI)
            {
                // Second moment of a rectangular shaft section, width times depth cubed over 12.
                double s = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryI).Width[Linear.mm]
                    * Math.Pow((rail.Anchors[0].Properties.Geometry as IAnchorGeometryI).ShaftDepth[Linear.mm], 3) / 12;
                // Diameter of a circle with the same second moment (I = πd⁴/64). Example: width
                // 10, depth 20 gives s ≈ 6666.7, so k12 ≈ 19.2 mm.
                k12 = Math.Pow(s * 64 / Math.PI, 0.25);
            }
            else if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryR)
            {
                k12 = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryR).ShaftDiameter[Linear.mm];
            }
            else if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryB6)
            {
                k12 = (rail.Anchors[0].Properties.Geometry as IAnchorGeometryB6).ShaftDiameter[Linear.mm];
            }

            // Concrete strength: under ETACN the Concrete value itself is converted to a number;
            // other codes look FckCyl up in that code's concrete table.
            double hEf = rail.Properties.hef[Linear.mm];
            // 获取混凝土强度
            double fck_cyl = position.Common.DesignCode == EDesignCode.ETACN ? Convert.ToDouble(position.Material.Concrete) : applicationService.GetService<IDesignCodeService>()[position.Common.DesignCode].Concretes[position.Material.Concrete].FckCyl[Distributedload.N_mm2]; ;

            // Default distance used where an edge is absent. Example: hEf = 100 gives
            // max(2·2.078·100, 300) ≈ 415.6, so each default edge is about 207.8 mm.
            double dff = Math.Max(2 * (2.8 - 1.3 * hEf / 180) * hEf, 3 * hEf);
            if (rail.Name.Contains("HZA-R"))
            {
                // The same formula with hEf replaced by 8·k12 (10.4 = 1.3·8, 24 = 3·8).
                dff = Math.Max(2 * (2.8 - 10.4 * k12 / 180) * 8 * k12, 24 * k12);
            }
            double e1 = dff * 0.5, e2 = dff * 0.5, edge1 = dff * 0.5, edge2 = dff * 0.5;
            // Side edges E1/E2 override the dff/2 defaults only when their flags are set.
            if (position.Geometry.EdgeE1)
            {
                edge1 = position.Geometry.e1[Linear.mm];
            }
            if (position.Geometry.EdgeE2)
            {
                edge2 = position.Geometry.e2[Linear.mm];
            }
            // 锚杆所在的基础   
            int i_anchorNum = Math.Min(3, rail.Anchors.Count);
            // Shear per anchor is the absolute sum of all Nxd divided by at most three anchors.
            // Example: a sum of −900 N with five anchors gives 300 N.
            double vxed = Math.Abs((from a in model.Pointloads select a.Nxd[Pointload.N]).Sum() / i_anchorNum);
            //Anchors剪力小于0.0001则不计算
            if ((Math.Abs(vxed) > 0.0001) && (position.Geometry.EdgeC11 || position.Geometry.EdgeC12))
            {
                if (position.Geometry.EdgeC11)
                {
                    e1 = position.Geometry.c11[Linear.mm];
                }
                if (position.Geometry.EdgeC12)
                {
                    e2 = position.Geometry.c12[Linear.mm];
                }
                double c1 = Math.Min(e1, e2);
                // With only one edge set, c1 must be that edge, because the other e still holds
                // dff/2 and could win the Min.
                if (position.Geometry.EdgeC11 && !position.Geometry.EdgeC12)
                {
                    c1 = e1;//极限承载力，建议采用锚栓至边缘距离c1较近的那一构件边缘的方向剪力
                }
                else if (!position.Geometry.EdgeC11 && position.Geometry.EdgeC12)
                {
                    c1 = e2;
                }
                double t = position.Geometry.ComponentThickness[Linear.mm];
                // Effective load length is capped at 12 equivalent diameters.
                double lf = Math.Min(hEf, 12 * k12);
                // 单锚承载力计算系数
                double sa = position.Material.CrackedConcrete == ECrackedConcreteType.Cracked ? 1.7 : 2.4;

                // 单锚混凝土剪切破坏承载力
                double Vrk_bolt = 0.0;
                // Example: lf 80, c1 100 gives alfa ≈ 0.089; with k12 = 16, beta ≈ 0.069.
                double alfa = 0.1 * Math.Pow(lf / c1, 0.5);
                double beta = 0.1 * Math.Pow(k12 / c1, 0.2);
                Vrk_bolt = sa * Math.Pow(k12, alfa) * Math.Pow(lf, beta) * Math.Sqrt(fck_cyl) * Math.Pow(c1, 1.5);
                // 边线方向锚栓计算
                double k11 = rail.Anchors[1].x[Linear.mm] - rail.Anchors[0].x[Linear.mm];
                // If the first spacing exceeds 3·c1, anchors act alone; otherwise groups of up to
                // three neighbours. Example: 5 anchors, spacing 100, c1 50 gives eo 3 and fc 3,
                // covering anchors 0–2, 1–3 and 2–4.
                int eo = k11 > 3 * c1 ? 1 : i_anchorNum;
                int fc = Math.Max(rail.Anchors.Count - eo + 1, 1);
                // 单锚区域面积
                double a = 4.5 * Math.Pow(c1, 2);
                // 旁侧外壳的有效面积
                double[] ac = new double[fc];
                // 锚板区域面积
                double[] ac_all = new double[(rail).Anchors.Count];
                for (int i = 0; i < fc; i++)
                {
                    // Distance from the E1 side edge to the group's first anchor, and in the next
                    // line from the E2 edge to its last anchor. An unset flag means no edge
                    // influence, which is 1.5·c1.
                    double e11 = position.Geometry.EdgeE1 ? edge1 + rail.Anchors[i].x[Linear.mm] : 1.5 * c1;
                    double e22 = position.Geometry.EdgeE2 ? edge2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i + eo - 1].x[Linear.mm] : 1.5 * c1;
                    // Width of the area is the group span plus each side distance clipped to
                    // 1.5·c1, and its height is capped at 1.5·c1 by the thickness.
                    ac[i] = (Math.Min(e11, 1.5 * c1) + (eo - 1) * k11 + Math.Min(e22, 1.5 * c1)) * Math.Min(t, 1.5 * c1);
                }

                double[] psi_sv = new double[(rail).Anchors.Count];
                for (int i = 0; i < fc; i++)
                {
                    // Area ratio of each group to the single-anchor area 4.5·c1²; entries at or
                    // beyond fc stay 0.
                    psi_sv[i] = ac[i] / a;
                }

                double[] psi = new double[fc];
                double[] psi_sv_all = new double[(rail).Anchors.Count];
                // 总荷载作用方向
                for (int i = 0; i < fc; i++)
                {
                    // Here a negative edge distance, not the flag, falls back to 1.5·c1.
                    double e11 = edge1 >= 0 ? edge1 + rail.Anchors[i].x[Linear.mm] : 1.5 * c1;
                    double e22 = edge2 >= 0 ? edge2 + rail.Properties.Length[Linear.mm] - rail.Anchors[i + eo - 1].x[Linear.mm] : 1.5 * c1;

                    // Example: c1 100 and nearest side distance 75 give 0.7 + 0.3·0.5 = 0.85.
                    psi[i] = Math.Min(1.0, 0.7 + 0.3 * Math.Min(e11, e22) / (1.5 * c1));
                }
                // 锚板边缘方向剪力修正系数
                double psi_h = Math.Max(1.0, Math.Sqrt(1.5 * c1 / t));
                double psi_ec = 1.0;
                // 环形间隙系数
                double psi_gap = (position.Common.Loading.Loading == ELoading.Seismic && position.Common.Loading.ImpactOfAnnularGap) ? 0.5 : 1.0;
                //计算单个锚栓控制面的抗剪承载力
                double[] Vk_Oc = new double[fc];
                for (int i = 0; i < fc; i++)
                {
                    Vk_Oc[i] = 2 * Vrk_bolt * psi_sv[i] * psi[i] * psi_h * psi_ec * psi_reV;
                    Vk_Oc[i] = Vk_Oc[i] * psi_gap;
                }
                // 各单建承载力
                double[,] Vrd_c = new double[fc, (rail).Anchors.Count];

                for (int i = 0; i < fc; i++)
                {
                    for (int j = 0; j < eo; j++)
                    {
                        // Each group's capacity is split evenly over its eo anchors, so anchor j
                        // can hold shares from several groups. Index i+eo−1 stays below the anchor
                        // count because fc = count−eo+1.
                        Vrd_c[i, j + i] = Vk_Oc[i] / eo;
                    }
                }

                double[] Vrk_c0 = new double[(rail).Anchors.Count];
                // 计算锚板范围内的每个锚栓的承载力
                for (int j = 0; j < (rail).Anchors.Count; j++)
                {
                    for (int i = 0; i < fc; i++)
                    {
                        if (Vrk_c0[j] < Vrd_c[i, j])
                        {
                            ac_all[j] = ac[i];
                            psi_sv_all[j] = psi[i];
                        }
                        // First pass sets each anchor's value to its largest share.
                        Vrk_c0[j] = Math.Max(Vrk_c0[j], Vrd_c[i, j]);
                    }
                }
                for (int j = 0; j < (rail).Anchors.Count; j++)
                {
                    for (int i = 0; i < fc; i++)
                    {
                        if (Vrd_c[i, j] != 0)
                        {
                            if (Vrk_c0[j] < Vrd_c[i, j])
                            {
                                ac_all[j] = ac[i];
                                psi_sv_all[j] = psi[i];
                            }
                            // The second pass lowers that value to the smallest nonzero share,
                            // ignoring groups that do not cover the anchor.
                            Vrk_c0[j] = Math.Min(Vrk_c0[j], Vrd_c[i, j]);
                        }
                    }
                }
                double gamaMc = 1.5;
                // 抗剪设计值
                double[] Vud = new double[(rail).Anchors.Count];
                for (int j = 0; j < (rail).Anchors.Count; j++)
                {
                    Vud[j] = Vrk_c0[j] / gamaMc;
                }
                // 单个锚栓利用率
                double[] psi_gd = new double[(rail).Anchors.Count];
                for (int j = 0; j < (rail).Anchors.Count; j++)
                {
                    // Utilization of the averaged shear against each anchor's design resistance.
                    psi_gd[j] = vxed / Vud[j];
                }
                // 计算单锚混凝土剪切破坏承载力设计系列公式
                for (int j = 0; j < (rail).Anchors.Count; j++)
                {
                    // A fresh result object replaces each anchor's Vc90_x; Proof must be an
                    // IAnchorProofEOTA.
                    Vc90_xEOTA vcx = new Vc90_xEOTA();
                    ((rail).Anchors[j].Proof as IAnchorProofEOTA).MaxProofs.Vc90_x = vcx;

                    vcx.Beta = psi_gd[j];//章6.4
                    vcx.Acv90[Surface.mm2] = ac_all[j];// cv90 或 cv90 范围的实际投影面积，但是不大于（3.70）定义的投影面积。 
                    vcx.A0cv90[Surface.mm2] = a;// 单个锚栓边缘距离和板厚度无影响时，cv90 的理论投影面积，它是基于无间距和边缘距离影响，锚栓有临界边距离的 1.5 倍。 
                    vcx.c1_red[Linear.mm] = c1;// 减少后的边缘距离: 
                    vcx.Psi_sv90 = psi_sv_all[j];//cv90 边缘距离及邻近构件限制范围内的锚栓间距 
                    vcx.Psi_AV = psi_sv[j];
                    vcx.Psi_hV90 = psi_h;// cv90 抗剪切面边缘厚度的参数 
                    vcx.Psi_ecV = psi_ec;// cv90 剪力方向的系数 
                    vcx.Psi_reV = psi_reV;//边缘对混凝土强度的影响
                    vcx.V0Rkc_x90[Pointload.N] = Vrk_bolt;
                    vcx.VRkc_x90[Pointload.N] = Vrk_c0[j];//抗剪承载力 
                    vcx.VRdc_x90[Pointload.N] = Vud[j];// k 单锚剪切破坏计算所采用的设计抗剪强度 
                    vcx.VaEd_x[Pointload.N] = vxed;//设计抗剪荷载  
                    vcx.k9 = sa;
                    vcx.GammaM_c = gamaMc;
                    vcx.Alfa_xx = alfa;
                    vcx.Beta_xx = beta;
                    vcx.c1[Linear.mm] = c1;
                    vcx.c21[Linear.mm] = edge1 + rail.Anchors[j].x[Linear.mm];
                    // c22 is measured to the last anchor for every j, while c21 uses anchor j.
                    vcx.c22[Linear.mm] = edge2 + rail.Properties.Length[Linear.mm] - rail.Anchors.Last().x[Linear.mm];
                    vcx.h[Linear.mm] = t;
                    vcx.da[Linear.mm] = k12;
                    vcx.lf[Linear.mm] = lf;
                    vcx.fck_cyl[Distributedload.N_mm2] = fck_cyl;
                    vcx.Alpha_gap = psi_gap;
                    // Divides the gap and psi_ec factors back out. Example: psi_gap 0.5 doubles
                    // Vrk_c0.
                    vcx.V0Rkc_x90_eq[Pointload.N] = Vrk_c0[j] / (psi_gap * psi_ec);
                }
            }
        }
        #endregion
    }
}
