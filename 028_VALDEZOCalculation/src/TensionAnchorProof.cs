/*
 * Holds the results of one anchor tension check: resistances as Pointload values, lengths as
 * Linear values, and the factors and ratios as doubles. TensionAnchorProofCore.Proof fills them by
 * writing into the preallocated Pointload and Linear objects through their unit indexers and by
 * setting the doubles through the setters. IsSuccessful then reads the three ratios.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation
{
    class TensionAnchorProof : ITensionAnchorProofETAD, IAnchorProofMaxEffect
    {
        double alfa_ch;
        double alfa_sN;//EC
        double alfa_eN;
        double alfa_cN;
        double psi_reN;
        double psi_ucr_N;//EC
        double betaN_c;
        double betaN_cp;
        double betaN_sc;//EC
        double gammaM_c;
        double gammaM_cp;
        double gammaM_sc;
        public Pointload NRk_cp { get => nRk_p; }//混凝土
        public Pointload NRk_pC12_15 { get => nRk_pC12_15; }//混凝土
        public Pointload NRd_cp { get => nRd_p; }//混凝土
        public Pointload N0Rk_c { get => n0Rk_c; }//混凝土
        public double Alfa_sN { get => alfa_sN; internal set => alfa_sN = value; }//混凝土
        public double Alfa_eN { get => alfa_eN; internal set => alfa_eN = value; }//混凝土
        public double Alfa_cN { get => alfa_cN; internal set => alfa_cN = value; }//混凝土
        public double Psi_reN { get => psi_reN; internal set => psi_reN = value; }//混凝土
        public double Psi_ucr_N { get => psi_ucr_N; internal set => psi_ucr_N = value; }//混凝土
        public Pointload NRk_c { get => nRk_c; }//混凝土
        public Pointload NRd_c { get => nRd_c; }//混凝土
        public double Beta_N_c { get => betaN_c; set => betaN_c = value; }
        public double Beta_N_cp { get => betaN_cp; set => betaN_cp = value; }
        public Pointload NaEd { get => naEd; }//标准值
        public Pointload NRd_sc { get => nRd_sc; }//钢材
        public Pointload NRk_sc { get => nRk_sc; }//钢材
        public double Beta_N_sc { get => betaN_sc; set => betaN_sc = value; }
        public double GammaM_sc { get => gammaM_sc; set => gammaM_sc = value; }
        public double GammaM_c { get => gammaM_c; set => gammaM_c = value; }
        public double GammaM_cp { get => gammaM_cp; set => gammaM_cp = value; }
        /// <summary>
        /// Passes only when all three ratios are strictly below
        /// ProgramProperties.MaxStressUtilization. A ratio of infinity or NaN arises when a design
        /// resistance is zero, and it compares false against a finite limit, so the check fails.
        /// </summary>
        public bool IsSuccessful => betaN_c < ProgramProperties.MaxStressUtilization && betaN_cp < ProgramProperties.MaxStressUtilization && betaN_sc < ProgramProperties.MaxStressUtilization;
        public Linear Hef => hef;
        public double Alfa_ch { get => alfa_ch; internal set => alfa_ch = value; }
        public Linear S_cr_N => s_cr_N;
        public Linear C_cr_N => c_cr_N;
        public Linear dx => _dx;
        /// <summary>
        /// Each quantity object is created once per instance, and the getters return that same
        /// object, so a caller writing through an indexer changes the stored value. NRk_cp and
        /// NRd_cp are backed by the fields nRk_p and nRd_p.
        /// </summary>
        Pointload nRk_p = Pointload.Create();
        Pointload nRk_pC12_15 = Pointload.Create();
        Pointload nRd_p = Pointload.Create();
        Pointload n0Rk_c = Pointload.Create();
        Pointload nRk_c = Pointload.Create();
        Pointload nRd_c = Pointload.Create();
        Pointload naEd = Pointload.Create();
        Pointload nRk_sc = Pointload.Create();
        Pointload nRd_sc = Pointload.Create();
        Linear hef = Linear.Create();
        Linear s_cr_N = Linear.Create();
        Linear c_cr_N = Linear.Create();
        Linear _dx = Linear.Create();
    }
}
