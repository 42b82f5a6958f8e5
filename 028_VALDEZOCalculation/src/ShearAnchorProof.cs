/*
 * Holds the results of one anchor's shear proof: resistances, reduction factors, partial safety
 * factors and the three utilisation ratios that decide IsSuccessful. Its Pointload and Linear
 * members are created in the field initialisers and exposed only through getters, so
 * ShearAnchorProofCore fills them with set_Value. Factor properties have internal setters, while
 * the safety factors and ratios have public ones. IsSuccessful is recomputed from the current
 * ratios on every read.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation
{
    internal class ShearAnchorProof : IShearAnchorProofETAD, IProof, IAnchorProofMaxEffect
    {
        /// <summary>
        /// Factors, ratios and safety factors all start at 0 until ShearAnchorProofCore.Proof
        /// assigns them.
        /// </summary>
        private double alfa_p = 0;
        private double alfa_sV = 0;
        private double alfa_cV = 0;
        private double alfa_hV = 0;
        private double alfa_90V = 0;
        private double psi_reV = 0;
        private double betaV_c = 0;
        private double betaV_cp = 0;
        private double gammaM_c = 0;
        private double gammaM_cp = 0;
        private double gammaM_sc = 0;
        private double k5 = 0;
        /// <summary>
        /// Null until a value is assigned through SupplementaryReinforcement.
        /// </summary>
        private ISupplementaryReinforcement supplementaryReinforcement = null;

        /// <summary>
        /// None of these is reassigned after construction; their values are written in place by
        /// ShearAnchorProofCore.Proof.
        /// </summary>
        private Pointload nRk_c = Pointload.Create();
        private Pointload vRk_cp = Pointload.Create();
        private Pointload vRd_cp = Pointload.Create();
        private Pointload v0Rk_c = Pointload.Create();
        private Pointload vRk_c = Pointload.Create();
        private Pointload vRd_c = Pointload.Create();
        private Pointload vaEd = Pointload.Create();
        private Pointload vRk_sc = Pointload.Create();
        private Pointload vRd_sc = Pointload.Create();
        /// <summary>
        /// Receives the edge distance the proof actually used, which can be a reduced c1 or 10 *
        /// hef rather than the caller's input.
        /// </summary>
        private Linear c_1_ = Linear.Create();
        /// <summary>
        /// Critical spacing, edge and height distances copied from ShearAnchorProofCore; each is 0
        /// when Proof did not compute the matching factor.
        /// </summary>
        private Linear s_cr_V = Linear.Create();
        private Linear c_cr_V = Linear.Create();
        private Linear h_cr_V = Linear.Create();
        private Linear _dx = Linear.Create();

        public Pointload NRk_c
        {
            get
            {
                return nRk_c;
            }
        }

        public Pointload VRk_cp
        {
            get
            {
                return vRk_cp;
            }
        }

        /// <summary>
        /// Filled as VRk_cp divided by GammaM_cp.
        /// </summary>
        public Pointload VRd_cp
        {
            get
            {
                return vRd_cp;
            }
        }

        public Pointload V0Rk_c
        {
            get
            {
                return v0Rk_c;
            }
        }

        public double Alfa_p
        {
            get
            {
                return alfa_p;
            }
            internal set
            {
                this.alfa_p = value;
            }
        }

        public double Alfa_sV
        {
            get
            {
                return alfa_sV;
            }
            internal set
            {
                this.alfa_sV = value;
            }
        }

        public double Alfa_cV
        {
            get
            {
                return alfa_cV;
            }
            internal set
            {
                this.alfa_cV = value;
            }
        }

        public double Alfa_hV
        {
            get
            {
                return alfa_hV;
            }
            internal set
            {
                this.alfa_hV = value;
            }
        }

        public double Alfa_90V
        {
            get
            {
                return alfa_90V;
            }
            internal set
            {
                this.alfa_90V = value;
            }
        }

        public double Psi_reV
        {
            get
            {
                return psi_reV;
            }
            internal set
            {
                this.psi_reV = value;
            }
        }

        public Pointload VRk_c
        {
            get
            {
                return vRk_c;
            }
        }

        /// <summary>
        /// Filled as VRk_c divided by GammaM_c.
        /// </summary>
        public Pointload VRd_c
        {
            get
            {
                return vRd_c;
            }
        }

        public double Beta_V_c
        {
            get
            {
                return betaV_c;
            }
            set
            {
                betaV_c = value;
            }
        }

        public double Beta_V_cp
        {
            get
            {
                return betaV_cp;
            }
            set
            {
                betaV_cp = value;
            }
        }

        /// <summary>
        /// Holds only the magnitude of the design shear load.
        /// </summary>
        public Pointload VaEd
        {
            get
            {
                return vaEd;
            }
        }

        /// <summary>
        /// Carries the sign of the design shear load, which VaEd drops.
        /// </summary>
        public int Sign_VaEd { get; set; }

        /// <summary>
        /// ShearAnchorProofCore copies this same value into GammaM_cp and uses a fixed 1.8 for
        /// GammaM_sc.
        /// </summary>
        public double GammaM_c
        {
            get
            {
                return gammaM_c;
            }
            set
            {
                gammaM_c = value;
            }
        }

        public double GammaM_cp
        {
            get
            {
                return gammaM_cp;
            }
            set
            {
                gammaM_cp = value;
            }
        }

        /// <summary>
        /// Passes only when all three ratios are strictly below
        /// ProgramProperties.MaxStressUtilization, so a ratio exactly at the limit fails; the
        /// public ratio setters can change the outcome after the proof is built.
        /// </summary>
        public bool IsSuccessful
        {
            get { return betaV_c < ProgramProperties.MaxStressUtilization && betaV_cp < ProgramProperties.MaxStressUtilization && betaV_sc < ProgramProperties.MaxStressUtilization; }
        }

        public Linear c1_
        {
            get { return c_1_; }
        }

        public Linear S_cr_V
        {
            get { return s_cr_V; }
        }

        public Linear C_cr_V
        {
            get { return c_cr_V; }
        }

        public Linear H_cr_V
        {
            get { return h_cr_V; }
        }

        /// <summary>
        /// Multiplier that turns NRk_c into VRk_cp; ShearAnchorProofCore sets it to its fixed value
        /// of 2.
        /// </summary>
        public double K5
        {
            get
            {
                return k5;
            }
            internal set
            {
                k5 = value;
            }
        }

        public ISupplementaryReinforcement SupplementaryReinforcement
        {
            get
            {
                return supplementaryReinforcement;
            }
            set
            {
                supplementaryReinforcement = value;
            }
        }

        /// <summary>
        /// Filled as VRk_sc divided by GammaM_sc.
        /// </summary>
        public Pointload VRd_sc
        {
            get { return vRd_sc; }
        }

        public Pointload VRk_sc
        {
            get
            {
                return vRk_sc;
            }
        }

        /// <summary>
        /// Read by IsSuccessful together with betaV_c and betaV_cp.
        /// </summary>
        private double betaV_sc = 0;

        public double Beta_V_sc
        {
            get
            {
                return betaV_sc;
            }
            set
            {
                betaV_sc = value;
            }
        }

        public double GammaM_sc
        {
            get
            {
                return gammaM_sc;
            }
            set
            {
                gammaM_sc = value;
            }
        }

        public Linear dx
        {
            get { return _dx; }
        }
    }
}
