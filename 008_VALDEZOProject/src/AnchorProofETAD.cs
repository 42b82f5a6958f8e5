/*
 * Holds the result of checking one anchor: its tension, shear, edge-parallel shear, fire and
 * fatigue sub-proofs, its design loads, and combined tension–shear interaction values derived from
 * the tension and shear proofs. IsSuccessful accepts the anchor along one of two routes. The first
 * is a full pass without supplementary reinforcement. The second lets passing reinforcement stand
 * in for the Beta_V_c checks. The interaction getters and IsSuccessful read tensionProof and
 * shearProof directly, so both must be assigned before any of them is read. MaxProofs is a
 * separate AnchorMaxProofsETAD created together with each instance.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Project
{
    internal class AnchorProofETAD : IAnchorProofETAD
    {
        #region Private Fields
        private bool _isRotationallySoft;
        private Linear _dx = Linear.Create();
        private ITensionAnchorProofETAD tensionProof;
        private IShearAnchorProofETAD shearProof;
        private IShearAnchorProofETAD shearParallelToEdgeAnchorProof;
        private IFireExposureAnchorProof fireExposureAnchorProof;
        private IFatigueLoadingAnchorProof fatigueLoadingAnchorProof;
        /// <summary>
        /// NaEd, VaEd and dx are exposed only through getters, so these references can't be
        /// replaced from outside.
        /// </summary>
        private Pointload _NaEd = Pointload.Create();
        private Pointload _VaEd = Pointload.Create();
        #endregion
        #region Private Properties
        private IAnchorMaxProofsETAD maxProofs = new AnchorMaxProofsETAD();
        #endregion
        #region Public Properties

        public Linear dx { get => _dx; }
        public Pointload NaEd { get => _NaEd; }
        public Pointload VaEd { get => _VaEd; }

        public ITensionAnchorProofETAD TensionAnchorProof { get => tensionProof; set => tensionProof = value; }
        public IShearAnchorProofETAD ShearAnchorProof { get => shearProof; set => shearProof = value; }
        public IShearAnchorProofETAD ShearParallelToEdgeAnchorProof { get => shearParallelToEdgeAnchorProof; set => shearParallelToEdgeAnchorProof = value; }

        /// <summary>
        /// Returns -1 when no tension proof is set. Otherwise it is the larger of Beta_N_c and
        /// Beta_N_cp: 0.6 and 0.8 give 0.8. Beta_N_sc is not included.
        /// </summary>
        public double Beta_N { get => tensionProof == null ? -1 : Math.Max(tensionProof.Beta_N_c, tensionProof.Beta_N_cp); }
        /// <summary>
        /// Returns -1 when no shear proof is set. Otherwise it is the larger of Beta_V_c and
        /// Beta_V_cp.
        /// </summary>
        public double Beta_V { get => shearProof == null ? -1 : Math.Max(shearProof.Beta_V_c, shearProof.Beta_V_cp); }
        
        public bool IsSuccessful
        {
            get
            {
                bool supplementaryReinforceSuccessful;
                // The value is only consulted in the second route, which itself requires
                // reinforcement, so the true default never decides the outcome.
                if(shearProof.SupplementaryReinforcement != null) { supplementaryReinforceSuccessful = shearProof.SupplementaryReinforcement.IsSuccessful; } else { supplementaryReinforceSuccessful = true; }
                // With TOL at zero, these comparisons are strictly below the limit, so a value
                // equal to the limit fails here, while it passes in AnchorMaxProofsETAD.
                double TOL = 0;
                // First route: both sub-proofs pass, the smaller form of each concrete interaction
                // is below the limit, the steel interaction is below it, and fire and fatigue are
                // either absent or passing. For Beta_N_c 0.8 and Beta_V_c 0.6, the forms are
                // 1.4/1.2 ≈ 1.167 and 1.18, so the minimum of 1.167 fails against 1.0.
                if (shearProof.IsSuccessful &&
                 tensionProof.IsSuccessful &&
                 Math.Min(BetaNc15_BetaVcp15, BetaNc_BetaVcp_Div_1dot2) < ProgramProperties.MaxStressUtilization + TOL &&
                 Math.Min(BetaNc15_BetaVc15, BetaNc_BetaVc_Div_1dot2) < ProgramProperties.MaxStressUtilization + TOL &&
                 BetaNsc2_BetaVsc2 < ProgramProperties.MaxStressUtilization + TOL &&
                 (fireExposureAnchorProof == null || fireExposureAnchorProof.IsSuccessful) &&
                 (fatigueLoadingAnchorProof == null || fatigueLoadingAnchorProof.IsSuccessful)
                )
                {
                    return true;
                }
                // Second route, reached only when the first fails: shear is judged by Beta_V_cp
                // and Beta_V_sc alone, so Beta_V_c and the Nc–Vc interaction are ignored when
                // reinforcement exists and passes.
                if(
                 shearProof.SupplementaryReinforcement != null &&
                 supplementaryReinforceSuccessful &&
                 tensionProof.IsSuccessful &&
                 shearProof.Beta_V_cp < ProgramProperties.MaxStressUtilization &&
                 shearProof.Beta_V_sc < ProgramProperties.MaxStressUtilization &&
                 Math.Min(BetaNc15_BetaVcp15, BetaNc_BetaVcp_Div_1dot2) < ProgramProperties.MaxStressUtilization + TOL &&
                 BetaNsc2_BetaVsc2 < ProgramProperties.MaxStressUtilization + TOL &&
                 (fireExposureAnchorProof == null || fireExposureAnchorProof.IsSuccessful) &&
                 (fatigueLoadingAnchorProof == null || fatigueLoadingAnchorProof.IsSuccessful)
                )
                {
                    return true;
                }
                return false;
            }
        }
        public double BetaNc15_BetaVcp15
        {
            get
            {
                // Returns 0 unless both utilizations are non-trivial. For 0.5 and 0.0001 the
                // product is 0.00005, so the result is 0. For 0.8 and 0.6 the result is 0.8^1.5 +
                // 0.6^1.5 ≈ 0.716 + 0.465 = 1.18.
                if(tensionProof.Beta_N_c * shearProof.Beta_V_cp > 0.0001)
                {
                    return Math.Pow(tensionProof.Beta_N_c, 1.5) + Math.Pow(shearProof.Beta_V_cp, 1.5);
                }
                return 0;
            }
        }
        public double BetaNc_BetaVcp
        {
            get
            {
                if (tensionProof.Beta_N_c * shearProof.Beta_V_cp > 0.0001)
                {
                    return tensionProof.Beta_N_c + shearProof.Beta_V_cp;
                }
                return 0;
            }
        }
        
        public double BetaNc15_BetaVc15
        {
            get
            {
                // The cut-off on the product is 0.001 here, ten times the one used for the Vcp
                // pair.
                if(tensionProof.Beta_N_c * shearProof.Beta_V_c > 0.001)
                {
                    _ = IsRotationallySoft;
                    return Math.Pow(tensionProof.Beta_N_c, 1.5) + Math.Pow(shearProof.Beta_V_c, 1.5);
                }
                return 0;
            }
        }

        public double BetaNc_BetaVc
        {
            get
            {
                if (tensionProof.Beta_N_c * shearProof.Beta_V_c > 0.001)
                {
                    return tensionProof.Beta_N_c + shearProof.Beta_V_c;
                }
                return 0;
            }
        }

        public double BetaNsc2_BetaVsc2
        {
            get
            {
                // The steel pair combines by squares: 0.6 and 0.7 give 0.36 + 0.49 = 0.85.
                if (tensionProof.Beta_N_sc * shearProof.Beta_V_sc > 0.001)
                {
                    return Math.Pow(tensionProof.Beta_N_sc, 2) + Math.Pow(shearProof.Beta_V_sc, 2);
                }
                return 0;
            }
        }

        public IFireExposureAnchorProof FireExposureAnchorProof { get => fireExposureAnchorProof; set => fireExposureAnchorProof = value; }
        public IFatigueLoadingAnchorProof FatigueLoadingAnchorProof { get => fatigueLoadingAnchorProof; set => fatigueLoadingAnchorProof = value; }
        /// <summary>
        /// The explicit interface member returns the same instance as the public MaxProofs.
        /// </summary>
        IAnchorMaxProofs IAnchorProof.MaxProofs { get => MaxProofs; }
        public IAnchorMaxProofsETAD MaxProofs { get => maxProofs; }

        public double BetaNc_BetaVc_Div_1dot2
        {
            get
            {
                _ = IsRotationallySoft;
                // The linear sum is divided by 1.2: 0.8 + 0.6 = 1.4 becomes about 1.167. When the
                // product cut-off zeroes BetaNc_BetaVc, the result is 0.
                return BetaNc_BetaVc / 1.2;
            }
        }

        public double BetaNc_BetaVcp_Div_1dot2 { get { return BetaNc_BetaVcp / 1.2; } }

        public bool IsRotationallySoft { get => _isRotationallySoft; set => _isRotationallySoft = value; }

        #endregion
        #region Contructors

        public AnchorProofETAD() { }
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns this instance cast to T, or default(T) (null for reference types) when the
        /// instance does not implement T.
        /// </summary>
        public T getAs<T>() where T : IAnchorProof
        {
            if (this is T) { return (T)(object)this; } else { return default(T); }
        }

        /// <summary>
        /// Reads the reinforcement from MaxProofs, not from shearProof.SupplementaryReinforcement,
        /// which IsSuccessful uses.
        /// </summary>
        public ISupplementaryReinforcement ExistingReinforcement { get => MaxProofs?.SupplementaryReinforcement; }

        #endregion

    }
}
