/*
 * Holds the inputs and results of an EOTA shear anchor check: resistances, geometry lengths,
 * factors and utilization ratios, all filled in by other code. When supplementary reinforcement is
 * attached, K8, Beta_V_cp and the interface views of VRk_cp and VRd_cp are scaled by 0.75 (or
 * divided by it) at read time, while the stored values stay unscaled. Assigning
 * SupplementaryReinforcement also points that object back at this proof. IsSuccessful combines the
 * six utilization ratios against one program-wide limit.
 */
using System;
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class ShearAnchorProof : IShearAnchorProofEOTA_Vsa
    {
        public ITensionAnchorProofEOTA NRkc_ShearAnchorProof { get; internal set; }

        //Vom Programm berechnete/abgeleitete/übergebene Werte

        public Linear dx { get; } = Linear.Create();

        public Pointload NRk_c { get; } = Pointload.Create();

        public Pointload N0Rk_c { get; } = Pointload.Create();

        public Pointload NRd_sa { get; } = Pointload.Create();

        public Pointload NRd_sc { get; } = Pointload.Create();

        internal Pointload VRk_cp { get; } = Pointload.Create();
        /// <summary>
        /// Through IShearAnchorProofEOTA the value is reduced to 75% when reinforcement is present.
        /// For example, a stored 40 is read as 30 through the interface, while the internal
        /// property still returns 40.
        /// </summary>
        Pointload IShearAnchorProofEOTA.VRk_cp { get { if (SupplementaryReinforcement != null) return 0.75 * VRk_cp; else return VRk_cp; } }
        internal Pointload VRd_cp { get; } = Pointload.Create();
        /// <summary>
        /// Applies the same 0.75 reduction as the characteristic value, so interface readers see
        /// the reduced design resistance.
        /// </summary>
        Pointload IShearAnchorProofEOTA.VRd_cp { get { if (SupplementaryReinforcement != null) return 0.75 * VRd_cp; else return VRd_cp; } }

        public Pointload V0Rk_c { get; } = Pointload.Create();

        public Pointload VRk_c { get; } = Pointload.Create();

        public Pointload VRd_c { get; } = Pointload.Create();

        public Pointload VaEd { get; } = Pointload.Create();

        public Linear c1_ { get; } = Linear.Create();
        public Linear S_cr_V { get;} = Linear.Create();
        public Linear C_cr_V { get; } = Linear.Create();
        public Linear H_cr_V { get; } = Linear.Create();
        public Linear c21 { get; } = Linear.Create();
        public Linear c22 { get; } = Linear.Create();
        public Pointload VRd_sa { get; } = Pointload.Create();
        public Pointload red_VRd_sa { get; } = Pointload.Create();
        public Pointload VRk_sa { get; } = Pointload.Create();
        public Pointload VRd_sc { get; } = Pointload.Create();
        public Pointload red_VRd_sc { get; } = Pointload.Create();
        public Pointload VRk_sc { get; } = Pointload.Create();
        public Distributedload fck_cyl { get; } = Distributedload.Create();
        public Linear s { get; } = Linear.Create();
        public Linear bch { get; } = Linear.Create();
        public Linear h { get; } = Linear.Create();
        public Linear hch { get; } = Linear.Create();
        /// <summary>
        /// Defaults to 1 until a caller overwrites it.
        /// </summary>
        public double Alpha_gap { get; set; } = 1;

        double k8;
        public double Psi_ch_sV { get; internal set; }
        public double Psi_ch_cV { get; internal set; }
        public double Psi_ch_hV { get; internal set; }
        public double Psi_ch_90V { get; internal set; }
        public double Psi_reV { get; internal set; }
        public Pointload V0Rk_sa_eq { get; } = Pointload.Create();
        public Pointload V0Rk_sc_eq { get; } = Pointload.Create();
        public Pointload V0Rk_cp_y_eq { get; } = Pointload.Create();
        public Pointload V0Rk_c_y_eq { get; } = Pointload.Create();
        public double GammaM_c { get; set; }

        public double GammaM_cp { get; set; }

        double betaV_cp;
        /// <summary>
        /// Only the getter applies the reinforcement reduction. The setter stores the raw value in
        /// k8, so a value read and written back with reinforcement present shrinks by another 0.75.
        /// </summary>
        public double K8 { get {if (SupplementaryReinforcement!=null) return 0.75 * k8; else return k8; } internal set => k8 = value; }
        public double k12 { get; internal set; }
        public ISupplementaryReinforcement SupplementaryReinforcement
        {
            get => supplementaryReinforcement;
            // The cast requires the concrete SupplementaryReinforcement class, so any other
            // implementation of the interface throws here. Assigning null skips the back-link.
            set { supplementaryReinforcement = value; if (supplementaryReinforcement != null)((SupplementaryReinforcement)supplementaryReinforcement).ShearAnchorProof = this; }
        }

        public double GammaM_sa { get; set; }
        public double GammaM_sc { get; set; }

        ISupplementaryReinforcement supplementaryReinforcement;

        public int Sign_VaEd { get; set; }

        public bool HasEdgeC11 { get; set; }
        public bool HasEdgeC21 { get; set; }
        public bool HasEdgeC22 { get; set; }
        /// <summary>
        /// Each ratio must be strictly below the limit, so a ratio exactly equal to
        /// MaxStressUtilization fails. Beta_V_cp is read through its getter, so the reinforcement
        /// adjustment applies to that check.
        /// </summary>
        public bool IsSuccessful => this.Beta_V_c < ProgramProperties.MaxStressUtilization
                                    && this.Beta_V_cp < ProgramProperties.MaxStressUtilization
                                    && this.Beta_V_sa_1 < ProgramProperties.MaxStressUtilization
                                    && this.Beta_V_sa_2 < ProgramProperties.MaxStressUtilization
                                    && this.Beta_V_sc_1 < ProgramProperties.MaxStressUtilization
                                    && this.Beta_V_sc_2 < ProgramProperties.MaxStressUtilization;

        public double Beta_V_c { get; set; }
        public double Beta_V_cp
        {
            get
            {
                // The stored ratio is divided by 0.75, raising it to match a resistance reduced to
                // 75%. For example, a stored 0.6 is reported as 0.8.
                if (SupplementaryReinforcement != null)
                    return betaV_cp / 0.75;
                else
                    return betaV_cp;
            }
            // Stores the unadjusted ratio, and the getter rescales it on every read.
            set => betaV_cp = value;
        }
        /// <summary>
        /// The larger of the two steel ratios is reported here, as IsSuccessful checks both
        /// separately.
        /// </summary>
        public double Beta_V_sa => Math.Max(Beta_V_sa_1, Beta_V_sa_2);

        public double Beta_V_sa_1 { get; set; }
        public double Beta_V_sa_2 { get; set; }
        /// <summary>
        /// Like Beta_V_sa, this reports the larger of the two ratios, while IsSuccessful checks
        /// each one on its own.
        /// </summary>
        public double Beta_V_sc => Math.Max(Beta_V_sc_1, Beta_V_sc_2);

        public double Beta_V_sc_1 { get;  set; }
        public double Beta_V_sc_2 { get;  set; }
        /// <summary>
        /// Fixed at 1 and cannot be set.
        /// </summary>
        public double Alpha_eq { get => 1d; }
    }
}
