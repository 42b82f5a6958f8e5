/*
 * Holds the inputs and results of a bolt proof for local flexure of rail lips and derives the
 * utilization ratios and the pass result from them. All forces, spacings and bolt values start as
 * newly created values. The ratios, the interaction and IsSuccessful are recomputed from the
 * current fields on each read.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation
{
    class LocalFlexureOfLipsBoltProof : ILocalFlexureOfLipsBoltProofETAD
    {
        Pointload nRk_s_c;
        Pointload nRk_s_l;
        Pointload nRd_s_l;
        Pointload nd;
        Pointload vRk_s_l;
        Pointload vRd_s_l;
        Pointload vd;

        Linear min_ss;
        Linear sslb;
        Linear ssl;
        Linear ssr;

        Linear boltDiameter;
        Linear boltDistance;
        Linear _x;

        double gammaMs_l;

        public LocalFlexureOfLipsBoltProof()
        {
            nRk_s_c = Pointload.Create();
            nRk_s_l = Pointload.Create();
            nRd_s_l = Pointload.Create();
            nd = Pointload.Create();
            vRk_s_l = Pointload.Create();
            vRd_s_l = Pointload.Create();
            vd = Pointload.Create();


            min_ss = Linear.Create();
            sslb = Linear.Create();
            ssl = Linear.Create();
            ssr = Linear.Create();

            boltDiameter = Linear.Create();
            boltDistance = Linear.Create();
            _x = Linear.Create();

            // The constructor fixes the partial safety factor at 1.8 and starts the bolt distance
            // at -1 mm. Both side spacings start at the largest double, so an unset side spacing
            // does not fail the spacing check.
            gammaMs_l = 1.8;
            boltDistance[Linear.mm] = -1;
            ssl.ValueSI = double.MaxValue;
            ssr.ValueSI = double.MaxValue;
        }
        public Linear x
        {
            get
            {
                return _x;
            }
        }
        public Linear BoltDiameter
        {
            get
            {
                return boltDiameter;
            }
        }
        public Linear BoltDistance
        {
            get
            {
                return boltDistance;
            }
        }
        /// <summary>
        /// The left and the right spacing must each reach min_s_s, compared in mm; equality passes.
        /// </summary>
        public bool IsBoltDistanceSuccessful
        {
            get
            {
                return s_sl[Linear.mm] >= min_s_s[Linear.mm] && s_sr[Linear.mm] >= min_s_s[Linear.mm];
            }
        }

        public Pointload NRk_s_c
        {
            get
            {
                return nRk_s_c;
            }
        }
        public Pointload NRk_s_l
        {
            get
            {
                return nRk_s_l;
            }
        }
        public Pointload NRd_s_l
        {
            get
            {
                return nRd_s_l;
            }
        }
        public Pointload Nd
        {
            get
            {
                return nd;
            }
        }

        public Pointload VRk_s_l
        {
            get
            {
                return vRk_s_l;
            }
        }
        public Pointload VRd_s_l
        {
            get
            {
                return vRd_s_l;
            }
        }
        public Pointload Vd
        {
            get
            {
                return vd;
            }
        }

        public double BetaNRd_s_l
        {
            get
            {
                // A zero resistance returns -1 instead of dividing by zero, and IsSuccessful
                // rejects negative ratios. Otherwise the ratio is the absolute load over
                // resistance, so the load's sign does not matter; for example, 6 kN against 10 kN
                // gives 0.6.
                if(nRd_s_l[Pointload.kN] == 0)
                {
                    return -1;
                }
                return System.Math.Abs(nd[Pointload.kN] / nRd_s_l[Pointload.kN]);
            }
        }

        public double BetaVRd_s_l
        {
            get
            {
                // Follows the axial rule: -1 for a zero resistance, otherwise the absolute shear
                // over the resistance.
                if (vRd_s_l[Pointload.kN] == 0)
                {
                    return -1;
                }
                return Math.Abs(vd[Pointload.kN] / vRd_s_l[Pointload.kN]);
            }
        }

        public double inter_s_l
        {
            get
            {
                // When either ratio is near zero, the product falls below 0.0001 and the
                // interaction is 0. Otherwise it is the sum of squares; for example, 0.6 and 0.5
                // give 0.36 + 0.25 = 0.61.
                if(System.Math.Abs(BetaNRd_s_l * BetaVRd_s_l)< 0.0001)
                {
                    return 0;
                }
                return Math.Pow(BetaNRd_s_l, 2) + Math.Pow(BetaVRd_s_l, 2);
            }
        }

        public Linear min_s_s
        {
            get
            {
                return min_ss;
            }
        }
        public Linear s_slb
        {
            get
            {
                return sslb;
            }
        }
        public Linear s_sl
        {
            get
            {
                return ssl;
            }
        }
        public Linear s_sr
        {
            get
            {
                return ssr;
            }
        }

        public double GammaMs_l
        {
            get
            {
                return gammaMs_l;
            }
        }
        public bool IsSuccessful
        {
            get
            {
                // Passes only when both ratios and the interaction are non-negative and strictly
                // below ProgramProperties.MaxStressUtilization and the spacing check holds. A -1
                // ratio from a zero resistance therefore fails the proof.
                return BetaNRd_s_l >= 0 && BetaNRd_s_l < ProgramProperties.MaxStressUtilization &&
                    BetaVRd_s_l >= 0 && BetaVRd_s_l < ProgramProperties.MaxStressUtilization &&
                    inter_s_l >= 0 && inter_s_l < ProgramProperties.MaxStressUtilization &&
                    IsBoltDistanceSuccessful;
            }
        }
    }
}
