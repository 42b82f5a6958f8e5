/*
 * Computes the characteristic and design tension resistances of one rail anchor for concrete cone,
 * pull-out and steel failure, and the ratio of the anchor load to each. Proof drives the work: it
 * reads validation messages to decide whether concrete is checked and looks up profile table
 * values. It then multiplies the basic cone resistance by group, edge, corner, reinforcement and
 * crack factors, divides by partial factors, and stores everything in a new TensionAnchorProof.
 * The fields s_cr_N and c_cr_N are shared state that Alfa_sN, Alfa_eN and Alfa_cN overwrite and
 * Proof reads after those calls, so calls on one instance from several threads would mix the
 * values.
 */
using SellaVia.Log;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation
{
    public class TensionAnchorProofCore
    {
        IValueKernelETA valueKernel;
        /// <summary>
        /// Set as side effects: s_cr_N by Alfa_sN when the anchor load is nonzero, and c_cr_N by
        /// Alfa_eN and Alfa_cN. Proof copies both into its result.
        /// </summary>
        double s_cr_N;
        double c_cr_N;
        IApplicationService applicationService;
        public TensionAnchorProofCore(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelETA>();
        }
        /// <summary>
        /// 圆板头锚栓拉拔承载力
        /// </summary>
        /// <param name="crackedConcrete"></param>
        /// <param name="fck_cube">混凝土强度，用于所有混凝土承载力计算</param>
        /// <param name="d">螺栓外径</param>
        /// <param name="dh">螺栓头外径</param>
        /// <returns></returns>
        public double NRk_cp(ECrackedConcreteType crackedConcrete, double fck_cube, double d, double dh)
        {
            var psi_ucr_N = Psi_ucr_N(crackedConcrete);
            // Annular bearing area between head diameter dh and shank diameter d; for example dh =
            // 20 and d = 10 give π/4·(400 − 100) ≈ 235.6.
            var areaBolt = Math.PI / 4 * (Math.Pow(dh, 2) - Math.Pow(d, 2));
            // The constant 6 and the crack factor scale the ring area times fck_cube. Non-cracked
            // concrete multiplies the result by 1.4.
            return 6 * areaBolt * fck_cube * psi_ucr_N;
        }
        /// <summary>
        /// T槽螺栓拉拔承载力
        /// </summary>
        /// <param name="crackedConcrete"></param>
        /// <param name="fck_cube">混凝土强度，用于所有混凝土承载力计算</param>
        /// <param name="ah">螺栓头面积</param>
        /// <returns></returns>
        public double NRk_cp(ECrackedConcreteType crackedConcrete, double fck_cube, double ah)
        {
            var psi_ucr_N = Psi_ucr_N(crackedConcrete);
            // Same rule with the head area given directly: ah = 100, fck_cube = 25 and cracked
            // concrete give 6·100·25·1 = 15000.
            return 6 * ah * fck_cube * psi_ucr_N;
        }
        /// <summary>
        /// C12-15混凝土经典拉拔承载力特征值
        /// </summary>
        /// <param name="profileType"></param>
        /// <returns></returns>
        public double NRk_pC12_15(string profileType)
        {
            // Names are matched exactly and case-sensitively, and a name not listed falls to
            // default and yields 0, which also makes the scaled pull-out value 0. The two P
            // profiles return at once instead of going through the break.
            double nRk_proof = 0;
            switch (profileType)
            {
                case "28/15":
                    nRk_proof = 7600;
                    break;
                case "38/17":
                    nRk_proof = 11700;
                    break;
                case "40/25":
                    nRk_proof = 13500;
                    break;
                case "49/30":
                    nRk_proof = 21100;
                    break;
                case "54/33":
                    nRk_proof = 25700;
                    break;
                case "72/49":
                    nRk_proof = 46400;
                    break;

                case "40/22":
                    nRk_proof = 13500;
                    break;
                case "50/30":
                    nRk_proof = 21100;
                    break;
                case "52/34":
                    nRk_proof = 25700;
                    break;
                case "55/42":
                    nRk_proof = 37200;
                    break;
                case "72/48":
                    nRk_proof = 46400;
                    break;
                case "40/22P":
                    return 17800;
                case "50/30P":
                    return 23800;
                default:
                    break;
            }
            return nRk_proof;
        }
        /// <summary>
        /// 混凝土裂开时轨道的拉拔承载力特征值
        /// </summary>
        /// <param name="fck_cube"></param>
        /// <param name="crackedConcrete"></param>
        /// <returns></returns>
        public double NRk_cp(string profileType, double fck_cube, ECrackedConcreteType crackedConcrete)
        {
            // An unknown profile gives 0 here, so the whole result is 0 whatever fck_cube is.
            var NRk_c_R = NRk_pC12_15(profileType);
            var psi_ucr_N = Psi_ucr_N(crackedConcrete);
            // This scales the C12/15 table value linearly by fck_cube/15. For example, 38/17 at 30
            // gives 11700*30/15 = 23400, times 1.4 when non-cracked.
            return NRk_c_R * fck_cube / 15 * psi_ucr_N;
        }
        /// <summary>
        /// 钢材部分自防护拔出承载力特征值
        /// </summary>
        /// <param name="profileType"></param>
        /// <returns></returns>
        public double NRk_sc(string profileType)
        {
            // Steel values per profile name; an unlisted name yields 0, and in Proof that gives
            // NRd_sc = 0 and a non-finite Beta_N_sc.
            double nRk = 0;
            switch (profileType)
            {
                case "28/15":
                    nRk = 9000;
                    break;
                case "38/17":
                    nRk = 18000;
                    break;
                case "40/25":
                    nRk = 20000;
                    break;
                case "49/30":
                    nRk = 31000;
                    break;
                case "54/33":
                    nRk = 55000;
                    break;
                case "72/49":
                    nRk = 100000;
                    break;

                case "40/22":
                    nRk = 20000;
                    break;
                case "50/30":
                    nRk = 31000;
                    break;
                case "52/34":
                    nRk = 55000;
                    break;
                case "55/42":
                    nRk = 80000;
                    break;
                case "72/48":
                    nRk = 100000;
                    break;
                case "40/22P":
                    return 29000;
                case "50/30P":
                    return 39000;
                default:
                    break;
            }
            return nRk;
        }
        /// <summary>
        /// 混凝土楔形承载力特征值
        /// </summary>
        /// <param name="fck_cube">混凝土轴心抗压强度</param>
        /// <param name="hef">锚固长度</param>
        /// <returns></returns>
        public double N0Rk_c(double fck_cube, double hef, out double alpha_ch)
        {
            // alpha_ch is (hef/180)^0.15 rounded to two decimals, so hef = 180 gives 1.00 and hef
            // = 100 gives 0.92. With fck_cube = 25 and hef = 100 the result is 0.92·8.5·5·1000 =
            // 39100.
            alpha_ch = Math.Round(Math.Pow(hef / 180, 0.15), 2);
            return alpha_ch * 8.5 * Math.Sqrt(fck_cube) * Math.Pow(hef, 1.5);
        }
        /// <summary>
        /// 混凝土楔形承载力群锚系数，锚点中点处效应最大
        /// </summary>
        /// <param name="hef"></param>
        /// <param name="anchorPositions"></param>
        /// <param name="anchorTensionLoads"></param>
        /// <returns></returns>
        public double Alfa_sN(double hef, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            #region 计算最大效应锚拉力O(n^2)
            // The early return happens before s_cr_N is computed, so the field keeps its earlier
            // value; after the reset in Proof that is 0 for an unloaded anchor.
            if (anchorTensionLoads[anchorIndex] == 0) { return 1; }//如果此锚拉拔力为零，保证群锚系数为1，以此解决锚拉力为0时会出现的错误（除数为0）
            // Spacing limit: for hef = 100 the first term is 2·(2.8 − 0.722)·100 ≈ 415.6, above
            // 3·100 = 300. At hef = 180 both terms equal 540, and beyond that 3·hef governs.
            s_cr_N = Math.Max(2d * (2.8 - 1.3 * hef / 180) * hef, 3d * hef);
            //此条件解除锚拉力判断之后，区间有效影响定义
            int indexLeft = -1, indexRight = -1;//只包括影响区域的左右最近边界锚点
            //寻找左侧边界锚点下标
            for (int i = 0; i < anchorPositions.Count; i++)//合理假设了所有锚从左向右排列
            {
                // Positions must be ascending. The first index no farther than s_cr_N to the left
                // wins; anchors to the right give a negative difference and qualify too, and the
                // anchor itself always qualifies, so indexLeft is found for any valid anchorIndex.
                if (anchorPositions[anchorIndex] - anchorPositions[i] <= s_cr_N)//在有效区域内的第一个锚点的下标就是有效区域的第一个锚点
                {
                    indexLeft = i;
                    indexRight = i;
                    break;
                }
            }
            //寻找右侧边界锚点下标，执行以下循环的前提是找到了左侧边界锚点
            for (int i = indexLeft + 1; i < anchorPositions.Count; i++)//合理假设了所有锚从左向右排列
            {
                // The loop does not break, so indexRight becomes the last index whose position is
                // at most s_cr_N to the right.
                if (anchorPositions[i] - anchorPositions[anchorIndex] <= s_cr_N)//在有效区域内最后一个锚点的下标就是有效区域的最后一个锚点
                {
                    indexRight = i;
                }
            }
            double sum = 0;
            var N_a2 = anchorTensionLoads[anchorIndex];
            for (int i = indexLeft; i <= indexRight; i++)
            {
                if (i != anchorIndex)//除去锚i本身
                {
                    var pd = Math.Abs(anchorPositions[i] - anchorPositions[anchorIndex]);
                    // Each neighbour adds (1 − distance/s_cr_N)^1.5 times its load relative to
                    // this anchor's load, so one neighbour at half of s_cr_N with equal load adds
                    // 0.5^1.5 ≈ 0.354. A neighbour exactly at s_cr_N, or one with zero load, adds
                    // 0.
                    sum +=
                        Math.Pow(1 - pd / s_cr_N, 1.5) * Math.Abs(anchorTensionLoads[i] / N_a2);
                }
            }
            // The factor is 1 with no neighbours and falls as the sum grows; the example above
            // gives 1/1.354 ≈ 0.74.
            return 1 / (1 + sum);
            #endregion
        }
        /// <summary>
        /// 混凝土楔形承载力边距系数，0.5倍c_cr_N影响最大
        /// </summary>
        /// <param name="hef">锚的有效锚固长度</param>
        /// <param name="c11">边距 -x</param>
        /// <param name="c12">边距 +x</param>
        /// <returns></returns>
        public double Alfa_eN(double hef, double c11, double c12)//边距转换到钢结构坐标系
        {
            //最后的a是真正起作用的边距，当两个边距都存在时，以影响大的边距为主
            c_cr_N = Math.Max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef);
            // A negative distance means no edge on that side. With both negative, a stays negative
            // and the factor is 1; with only c11 valid it is used; with only c12 valid it replaces
            // c11; with both valid the smaller governs.
            double a = c11;
            if (c11 < 0 && c12 >= 0)//c12影响大
            {
                a = c12;
            }
            if (c11 >= 0 && c12 >= 0)
            {
                a = Math.Min(c11, c12);
            }
            // For hef = 100, c_cr_N = max(207.8, 150) = 207.8. Then a = 52 gives √(52/207.8) ≈
            // 0.5, and any distance beyond 207.8 leaves the factor at 1.
            if (a > c_cr_N || a < 0)//无影响
            {
                return 1;
            }
            return Math.Min(Math.Sqrt(a / c_cr_N), 1);
        }
        /// <summary>
        /// 混凝土楔形承载力边距系数
        /// </summary>
        /// <param name="hef">锚的有效锚固长度</param>
        /// <param name="c2">边距</param>
        /// <returns></returns>
        public double Alfa_cN(double hef, double c2)
        {
            // Uses the same limit as Alfa_eN and overwrites the shared c_cr_N with the same value
            // for the same hef.
            c_cr_N = Math.Max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef);
            if (c2 > c_cr_N || c2 < 0)
            {
                return 1;
            }
            return Math.Min(Math.Sqrt(c2 / c_cr_N), 1);
        }
        public double Alfa_cN(double hef, double c21, double c22)
        {
            var alfa_cN_1 = Alfa_cN(hef, c21);
            var alfa_cN_2 = Alfa_cN(hef, c22);
            // Corner factors of both sides multiply, so two sides each at a quarter of c_cr_N give
            // 0.5·0.5 = 0.25. Proof uses this form, while NRk_c uses the single-distance form.
            return alfa_cN_1 * alfa_cN_2;
        }
        /// <summary>
        /// 混凝土楔形承载力钢筋系数
        /// </summary>
        /// <param name="hef">锚的有效锚固长度</param>
        /// <param name="edgeReinforcement">边缘钢筋</param>
        /// <returns></returns>
        public double Psi_reN(double hef, EEdgeReinforcementType edgeReinforcement)
        {
            if (edgeReinforcement == EEdgeReinforcementType.compact)
            {
                return 1;
            }
            // For normal reinforcement the factor grows with hef: hef = 60 gives 0.8, and any hef
            // of 100 or more gives 1. Compact and any other value give 1.
            if (edgeReinforcement == EEdgeReinforcementType.normal)
            {
                return Math.Min(0.5 + hef / 200, 1);
            }
            return 1;
        }
        /// <summary>
        /// 混凝土楔形承载力裂缝系数
        /// </summary>
        /// <param name="crackedConcrete"></param>
        /// <returns></returns>
        public double Psi_ucr_N(ECrackedConcreteType crackedConcrete)
        {
            if (crackedConcrete == ECrackedConcreteType.NonCracked)
            {
                // Non-cracked concrete gets the larger factor 1.4, and every other state 1.
                return 1.4;
            }
            if (crackedConcrete == ECrackedConcreteType.Cracked)
            {
                return 1;
            }
            return 1;
        }
        /// <summary>
        /// 混凝土楔形承载力特征值
        /// </summary>
        /// <param name="crackedConcrete"></param>
        /// <param name="edgeReinforcement"></param>
        /// <param name="fck_cube"></param>
        /// <param name="hef"></param>
        /// <param name="c11"></param>
        /// <param name="c12"></param>
        /// <param name="c2"></param>
        /// <param name="anchorPositions"></param>
        /// <param name="anchorTensionLoads"></param>
        /// <param name="anchorIndex"></param>
        /// <returns></returns>
        public double NRk_c(ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fck_cube, double hef, double c11, double c12, double c2, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            // Recomputes the same cone factors as Proof but with a single corner distance c2 and
            // without the validation check, returning only the number. It still overwrites s_cr_N
            // and c_cr_N.
            var N0Rk_c_ = N0Rk_c(fck_cube, hef, out double alpha_ch);
            var alfa_sN = Alfa_sN(hef, anchorPositions, anchorTensionLoads, anchorIndex);
            var alfa_eN = Alfa_eN(hef, c11, c12);
            var alfa_cN = Alfa_cN(hef, c2);
            var psi_reN = Psi_reN(hef, edgeReinforcement);
            var psi_ucr_N = Psi_ucr_N(crackedConcrete);
            return N0Rk_c_ * alfa_sN * alfa_eN * alfa_cN
                * psi_reN * psi_ucr_N;
        }
        /// <summary>
        /// 实例化证明表     
        /// </summary>       
        public ITensionAnchorProofETAD Proof(IRail rail, double gammaM_c, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fck_cube, double c11, double c12, double c21, double c22, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            #region 检查确定
            var railProofETAD = rail.Proof.getAs<IRailProofETAD>();
            bool checkInThisConcrete;
            if (railProofETAD.ValidationProof != null)
            {
                // ID 4 (component too thin) present: no concrete resistances (0) below.
                checkInThisConcrete = !railProofETAD.ValidationProof.MessageList.Where(n => n.ID == (int)VALDEZO.Calculation.Common.EValidationMessageID.minComponentThickness).Any();
            }
            else
            {
                // No validation result means the concrete resistances are computed as usual.
                checkInThisConcrete = true;
            }
            #endregion
            var proof = new TensionAnchorProof();
            //应用行列 
            s_cr_N = 0;
            // Resets the shared distances so a previous call's values cannot show up in this
            // proof; the calls below set them again.
            c_cr_N = 0;
            //应用变量  
            double hef = rail.Properties.hef["mm"];
            double nRk_pC12_15 = NRk_pC12_15(rail.Profile.Name);
            double nRk_cp = checkInThisConcrete ? NRk_cp(rail.Profile.Name, fck_cube, crackedConcrete) : 0;
            double nRk_sc = NRk_sc(rail.Profile.Name);//无开裂情况，钢材失效时只取此值；混凝土失效时，在不开裂与开裂情况下此值相等
            // These factors are evaluated even when concrete is not checked, so the proof still
            // shows them and the shared distances next to zero resistances.
            var n0Rk_c = N0Rk_c(fck_cube, hef, out double alpha_ch);
            var alfa_sN = Alfa_sN(hef, anchorPositions, anchorTensionLoads, anchorIndex);
            var alfa_eN = Alfa_eN(hef, c11, c12);
            // The corner factor here takes both side distances. c_cr_N is last written by this
            // call, but Alfa_eN computes the same value.
            var alfa_cN = Alfa_cN(hef, c21, c22);
            var psi_reN = Psi_reN(hef, edgeReinforcement);
            var psi_ucr_N = Psi_ucr_N(crackedConcrete);
            var nRk_c = checkInThisConcrete ? n0Rk_c
                * alfa_sN * alfa_eN * alfa_cN * psi_reN * psi_ucr_N : 0;
            // Pull-out reuses the concrete partial factor, while steel uses a fixed 1.8; for
            // 38/17, NRd_sc = 18000/1.8 = 10000.
            double gammaM_cp = gammaM_c;
            double gammaM_sc = 1.8;
            proof.GammaM_sc = gammaM_sc;
            proof.GammaM_c = gammaM_c;
            proof.GammaM_cp = gammaM_cp;
            // anchorIndex must be a valid index into both lists; otherwise List indexing throws
            // ArgumentOutOfRangeException, already in the earlier Alfa_sN call.
            proof.NaEd[Pointload.N] = anchorTensionLoads[anchorIndex];
            proof.NRk_pC12_15[Pointload.N] = nRk_pC12_15;
            proof.NRk_cp[Pointload.N] = nRk_cp;
            proof.NRd_cp[Pointload.N] = nRk_cp / gammaM_cp;
            proof.N0Rk_c[Pointload.N] = n0Rk_c;
            proof.NRk_sc[Pointload.N] = nRk_sc;
            proof.NRd_sc[Pointload.N] = nRk_sc / gammaM_sc;
            proof.Alfa_ch = alpha_ch;
            proof.Alfa_sN = alfa_sN;
            proof.Alfa_eN = alfa_eN;
            proof.Alfa_cN = alfa_cN;
            proof.Psi_reN = psi_reN;
            proof.Psi_ucr_N = psi_ucr_N;
            proof.Hef[Linear.mm] = hef;
            proof.S_cr_N[Linear.mm] = s_cr_N;
            proof.C_cr_N[Linear.mm] = c_cr_N;
            proof.NRk_c[Pointload.N] = nRk_c;
            proof.NRd_c[Pointload.N] = nRk_c / gammaM_c;
            // Each ratio is load over design resistance, for example 5000/10000 = 0.5. Dividing a
            // double by a zero resistance does not throw: it gives infinity, or NaN when the load
            // is also 0, and IsSuccessful then fails.
            proof.Beta_N_c = proof.NaEd[Pointload.N] / proof.NRd_c[Pointload.N];
            proof.Beta_N_cp = proof.NaEd[Pointload.N] / proof.NRd_cp[Pointload.N];
            proof.Beta_N_sc = proof.NaEd[Pointload.N] / proof.NRd_sc[Pointload.N];
            return proof;
        }
    }
}
