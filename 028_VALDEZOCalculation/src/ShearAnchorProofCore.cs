/*
 * Computes three shear resistances for one anchor of a rail: the c1-based VRk_c, the k5-based
 * VRk_cp and the profile-table VRk_sc. It packs them, with utilisation ratios, into a
 * ShearAnchorProof. Proof is the main entry: it derives an effective edge distance, calls Alfa_sV,
 * Alfa_cV, Alfa_hV and Alfa_90V, and divides resistances by safety factors. Those factor methods
 * store s_cr_V, c_cr_V and h_cr_V in instance fields, which Proof resets and later copies into the
 * result. One instance therefore carries state between calls, and ParallelToEdge must be set
 * before Proof runs.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation
{
    public class ShearAnchorProofCore
    {
        /// <summary>
        /// When true, Alfa_90V returns 2.5, and VRk_c and Proof use 1 instead of calling Alfa_sV.
        /// </summary>
        private bool parallelToEdge = false;
        /// <summary>
        /// Fixed multiplier for VRk_cp; Proof copies it into the result.
        /// </summary>
        private double k5 = 2;
        /// <summary>
        /// Written as side effects by Alfa_sV, Alfa_cV and Alfa_hV; Proof zeroes them first so a
        /// factor it skips reports 0.
        /// </summary>
        private double s_cr_V = 0;
        private double c_cr_V = 0;
        private double h_cr_V = 0;
        private IApplicationService applicationService;

        public ShearAnchorProofCore(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        public bool ParallelToEdge
        {
            get { return parallelToEdge; }
            set { parallelToEdge = value; }
        }

        /// <summary>
        /// Example: NRk_c of 10000 gives 20000 with k5 = 2.
        /// </summary>
        public double VRk_cp(double nRkc)
        {
            return k5 * nRkc;
        }

        /// <summary>
        /// Builds NRk_c with a new TensionAnchorProofCore sharing this instance's application
        /// service, then scales it by k5.
        /// </summary>
        public double VRk_cp(
            ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement,
            double fck_cube, double hef,
            double c11, double c12, double c2,
            List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            TensionAnchorProofCore tensionAnchorProofCore = new TensionAnchorProofCore(applicationService);
            double nRkc = tensionAnchorProofCore.NRk_c(
                crackedConcrete, edgeReinforcement,
                fck_cube, hef,
                c11, c12, c2,
                anchorPositions, anchorTensionLoads, anchorIndex);

            return VRk_cp(nRkc);
        }

        /// <summary>
        /// Example: alpha_p 3, fck_cube 25 and c1 100 give 3 * 5 * 1000 = 15000.
        /// </summary>
        public double V0Rk_c(double alpha_p, double fck_cube, double c1)
        {
            return alpha_p * Math.Sqrt(fck_cube) * Math.Pow(c1, 1.5);
        }

        /// <summary>
        /// Weights each neighbour within s_cr_V = 4 * c1 + 2 * bch by (1 - s / s_cr_V)^1.5 and by
        /// its load relative to this anchor's, then returns 1 / (1 + sum). A zero load on this
        /// anchor returns 1 before s_cr_V is updated.
        /// </summary>
        public double Alfa_sV(double bch, double c1, List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex)
        {
            if (anchorShearLoads[anchorIndex] == 0)
            {
                return 1;
            }
            s_cr_V = 4 * c1 + 2 * bch;
            int startV = -1;
            int endV = -1;
            // With positions in ascending order this picks the first anchor at most s_cr_V before
            // this one; the anchor itself always passes (difference 0), so startV ends at or
            // before anchorIndex.
            for (int n = 0; n < anchorPositions.Count; n++)
            {
                if (anchorPositions[anchorIndex] - anchorPositions[n] <= s_cr_V)
                {
                    startV = n;
                    endV = n;
                    break;
                }
            }
            // Moves endV to the last later anchor that lies within s_cr_V after this one.
            for (int n = startV + 1; n < anchorPositions.Count; n++)
            {
                if (anchorPositions[n] - anchorPositions[anchorIndex] <= s_cr_V)
                {
                    endV = n;
                }
            }
            double shearSum = 0;
            double ed = anchorShearLoads[anchorIndex];
            // Example: c1 100 and bch 20 give s_cr_V 440; one neighbour 220 away with an equal
            // load adds 0.5^1.5 ≈ 0.354, so the factor is 1 / 1.354 ≈ 0.74. Negative neighbour
            // loads count as 0, and a neighbour exactly at s_cr_V adds nothing.
            for (int n = startV; n <= endV; n++)
            {
                if (n == anchorIndex)
                {
                    continue;
                }
                double s_n_V = Math.Abs(anchorPositions[n] - anchorPositions[anchorIndex]);
                shearSum += (Math.Pow(1 - s_n_V / s_cr_V, 1.5) * Math.Max(anchorShearLoads[n], 0) / ed);
            }
            return 1 / (1.0 + shearSum);
        }

        /// <summary>
        /// c_cr_V = 2 * c1 + bch; e.g. c1 100, bch 20 and c2 55 give sqrt(55 / 220) = 0.5, while
        /// any c2 above 220 gives 1.
        /// </summary>
        public double Alfa_cV(double bch, double c1, double c2)
        {
            c_cr_V = 2 * c1 + bch;
            if (c2 > c_cr_V)
            {
                return 1.0;
            }
            return Math.Min(Math.Sqrt(c2 / c_cr_V), 1.0);
        }

        /// <summary>
        /// Applies the single-side factor to both side distances and multiplies the results; both
        /// calls set c_cr_V to the same value.
        /// </summary>
        public double Alfa_cV(double bch, double c1, double c21, double c22)
        {
            double alfa_cV_1 = Alfa_cV(bch, c1, c21);
            double alfa_cV_2 = Alfa_cV(bch, c1, c22);
            return alfa_cV_1 * alfa_cV_2;
        }

        /// <summary>
        /// h_cr_V = 2 * c1 + 2 * hch; e.g. c1 100, hch 15 and h 115 give sqrt(0.5) ≈ 0.71, capped
        /// at 1 once h reaches h_cr_V.
        /// </summary>
        public double Alfa_hV(double hch, double c1, double h)
        {
            h_cr_V = 2 * c1 + 2 * hch;
            return Math.Min(Math.Pow(h / h_cr_V, 0.5), 1.0);
        }

        public double Alfa_90V()
        {
            if (parallelToEdge)
            {
                return 2.5;
            }
            return 1.0;
        }

        /// <summary>
        /// Looks up a fixed value by exact, case-sensitive profile name, which Proof stores in
        /// newtons; an unrecognised name gives 0.
        /// </summary>
        public double VRk_sc(string profileType)
        {
            double result = 0;
            switch (profileType)
            {
                case "28/15":
                    result = 9000;
                    break;
                case "38/17":
                    result = 18000;
                    break;
                case "40/25":
                    result = 20000;
                    break;
                case "49/30":
                    result = 31000;
                    break;
                case "54/33":
                    result = 55000;
                    break;
                case "72/49":
                    result = 100000;
                    break;
                case "40/22":
                    result = 20000;
                    break;
                case "50/30":
                    result = 31000;
                    break;
                case "52/34":
                    result = 55000;
                    break;
                case "55/42":
                    result = 80000;
                    break;
                case "72/48":
                    result = 100000;
                    break;
                case "40/22P":
                    return 29000;
                case "50/30P":
                    return 39000;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same factor chain as Proof, but c1 is used unchanged and no rail validation check
        /// applies.
        /// </summary>
        public double VRk_c(
            ECrackedConcreteType crackedConcrete,
            double fck_cube, double bch, double hch, double h, double c1, double c21, double c22, double alpha_p,
            double psi_reV,
            List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex)
        {
            double v0Rk_c = V0Rk_c(alpha_p, fck_cube, c1);

            double alfa_sV = (parallelToEdge || anchorShearLoads[anchorIndex] <= 0) ? 1 : Alfa_sV(bch, c1, anchorPositions, anchorShearLoads, anchorIndex);
            double alfa_cV = Alfa_cV(bch, c1, c21, c22);
            double alfa_hV = Alfa_hV(hch, c1, h);
            double alfa_90V = Alfa_90V();

            return v0Rk_c * alfa_sV * alfa_cV * alfa_hV * alfa_90V * psi_reV;
        }

        /// <summary>
        /// Zeroes the critical-distance fields, computes the resistances, copies everything into a
        /// new ShearAnchorProof and forms the three ratios from the absolute design shear.
        /// </summary>
        public IShearAnchorProofETAD Proof(
            IRail rail,
            double gammaM_c,
            double nRkc,
            double fck_cube, double h, double hef,
            double c1, double c21, double c22,
            double alpha_p,
            double psi_reV,
            List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex,
            bool isShearParallelToEdgeAnchorProof = false)
        {
            ShearAnchorProof proof = new ShearAnchorProof();
            // A minComponentThickness message in the rail's validation proof forces VRk_cp and
            // VRk_c to 0; a rail without a validation proof counts as passing.
            bool checkRailProofValidation = rail.Proof.getAs<IRailProofETAD>().ValidationProof == null || !rail.Proof.getAs<IRailProofETAD>().ValidationProof.MessageList.Where(n => n.ID == (int)VALDEZO.Calculation.Common.EValidationMessageID.minComponentThickness).Any();

            double vRk_c = double.MaxValue;
            double alfa_sV = -1;
            double alfa_cV = -1;
            double alfa_hV = -1;
            double alfa_90V = -1;
            double v0Rk_c_max = double.MaxValue;

            s_cr_V = 0;
            c_cr_V = 0;
            h_cr_V = 0;

            double vRk_sc = VRk_sc(rail.Profile.Name);
            double vRk_cp = checkRailProofValidation ? VRk_cp(nRkc) : 0;

            // A negative c1 takes the else branch.
            if (c1 >= 0)
            {
                double bch = rail.Properties.Bch.get_Value(Linear.mm);
                double hch = rail.Properties.Hch.get_Value(Linear.mm);
                double s_crN_Vh = 4 * c1 + 2 * bch;
                double h_cr_V_tetha = 0.5 * s_crN_Vh;
                double h_critical = 2 * c1 + 2 * hch;

                // When both side distances are within 2 * c1 + bch and h is within 2 * c1 + 2 *
                // hch, c1 becomes the larger of (max side - bch) / 2 and (h - 2 * hch) / 2.
                // Example: c1 200, bch 20, hch 15, both sides 300 and h 200 meet limits 420 and
                // 430, so c1 = max(140, 85) = 140.
                if (Math.Max(c21, c22) <= h_cr_V_tetha && h <= h_critical)
                {
                    c1 = Math.Max((Math.Max(c21, c22) - bch) / 2, (h - 2 * hch) / 2);
                }

                // Stores the possibly replaced c1; every later use in this method, including the
                // Beta_V_c test, sees that value.
                proof.c1_.set_Value(Linear.mm, c1);

                v0Rk_c_max = V0Rk_c(alpha_p, fck_cube, c1);

                alfa_sV = (parallelToEdge || anchorShearLoads[anchorIndex] <= 0) ? 1 : Alfa_sV(bch, c1, anchorPositions, anchorShearLoads, anchorIndex);
                alfa_cV = Alfa_cV(bch, c1, c21, c22);
                alfa_hV = Alfa_hV(hch, c1, h);
                alfa_90V = Alfa_90V();

                vRk_c = checkRailProofValidation ? v0Rk_c_max * alfa_sV * alfa_cV * alfa_hV * alfa_90V * psi_reV : 0;
            }
            else
            {
                // Uses 10 * hef in place of c1 and sets the side and height factors to 1 without
                // calling Alfa_cV or Alfa_hV, so c_cr_V and h_cr_V stay 0.
                double c_cr = 10 * hef;
                proof.c1_.set_Value(Linear.mm, c_cr);

                v0Rk_c_max = V0Rk_c(alpha_p, fck_cube, c_cr);
                alfa_sV = (parallelToEdge || anchorShearLoads[anchorIndex] <= 0) ? 1 : Alfa_sV(rail.Properties.Bch.get_Value(Linear.mm), c_cr, anchorPositions, anchorShearLoads, anchorIndex);
                alfa_cV = 1;
                alfa_hV = 1;
                alfa_90V = Alfa_90V();

                vRk_c = checkRailProofValidation ? v0Rk_c_max * alfa_sV * alfa_cV * alfa_hV * alfa_90V * psi_reV : 0;
            }

            double gammaM_cp;
            // gammaM_cp reuses gammaM_c, while gammaM_sc is fixed at 1.8.
            gammaM_cp = gammaM_c;

            double gammaM_sc;
            gammaM_sc = 1.8;

            proof.GammaM_c = gammaM_c;
            proof.GammaM_cp = gammaM_cp;
            proof.GammaM_sc = gammaM_sc;

            proof.NRk_c.set_Value(Pointload.N, nRkc);
            // VaEd keeps only the magnitude of the load, and Sign_VaEd keeps its sign.
            proof.VaEd.set_Value(Pointload.N, Math.Abs(anchorShearLoads[anchorIndex]));
            proof.Sign_VaEd = Math.Sign(anchorShearLoads[anchorIndex]);
            proof.VRk_cp.set_Value(Pointload.N, vRk_cp);
            proof.VRd_cp.set_Value(Pointload.N, vRk_cp / gammaM_cp);
            proof.V0Rk_c.set_Value(Pointload.N, v0Rk_c_max);

            proof.Alfa_p = alpha_p;
            proof.Alfa_sV = alfa_sV;
            proof.Alfa_cV = alfa_cV;
            proof.Alfa_hV = alfa_hV;
            proof.Alfa_90V = alfa_90V;
            proof.Psi_reV = psi_reV;

            proof.VRk_c.set_Value(Pointload.N, vRk_c);
            proof.VRd_c.set_Value(Pointload.N, vRk_c / gammaM_c);
            proof.S_cr_V.set_Value(Linear.mm, s_cr_V);
            proof.C_cr_V.set_Value(Linear.mm, c_cr_V);
            proof.H_cr_V.set_Value(Linear.mm, h_cr_V);

            proof.K5 = k5;
            proof.VRk_sc.set_Value(Pointload.N, vRk_sc);
            proof.VRd_sc.set_Value(Pointload.N, vRk_sc / gammaM_sc);

            // Beta_V_c is formed only in the non-negative c1 case with a non-negative load, or
            // when the caller flags a parallel-to-edge proof; otherwise it is 0. Example: VRk_c
            // 15000 and gammaM_c 1.5 give VRd_c 10000, so VaEd 5000 gives 0.5.
            if (c1 >= 0 && (anchorShearLoads[anchorIndex] >= 0 || isShearParallelToEdgeAnchorProof))
            {
                proof.Beta_V_c = proof.VaEd.get_Value(Pointload.N) / proof.VRd_c.get_Value(Pointload.N);
            }
            else
            {
                proof.Beta_V_c = 0;
            }
            // Beta_V_cp and Beta_V_sc are formed from the load magnitude in every branch and for
            // either sign.
            proof.Beta_V_cp = proof.VaEd.get_Value(Pointload.N) / proof.VRd_cp.get_Value(Pointload.N);
            proof.Beta_V_sc = proof.VaEd.get_Value(Pointload.N) / proof.VRd_sc.get_Value(Pointload.N);

            return proof;
        }
    }
}
