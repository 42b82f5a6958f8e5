/*
 * Holds EOTA proof results for one anchor, with one slot per check or interaction, and turns them
 * into a single pass/fail verdict. Callers fill the slots through the properties. IsSuccessful
 * then compares each filled slot's utilization against ProgramProperties.MaxStressUtilization; for
 * the fatigue and supplementary reinforcement slots it uses their own IsSuccessful instead. Empty
 * slots are skipped, so an object with nothing set reports success. Clear empties every slot,
 * while RemoveMaxProofsWithoutXDirection empties only the slots named without an _x suffix, except
 * V_sa, N_sp, N_cb and Nc_Vc90_Interaction.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class AnchorMaxProofsEOTA : IAnchorMaxProofsEOTA
    {
        public AnchorMaxProofsEOTA()
        {
        }

        /// <summary>
        /// Starts from true and sets it to false for any filled slot whose utilization is strictly
        /// above the limit. It checks every slot rather than stopping at the first failure, and a
        /// utilization equal to the limit passes. Example: with a limit of 1.0, a Beta_N_c of 1.0
        /// passes and 1.02 fails.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                bool isSuccessful = true;

                // The limit is read on each call, so a change to
                // ProgramProperties.MaxStressUtilization takes effect at the next read of
                // IsSuccessful.
                double maxStressUtilization = ProgramProperties.MaxStressUtilization;

                if (_N_c != null && _N_c.Beta_N_c > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                // _N_cp is the field behind the N_p property, and its utilization is read from
                // Beta_N_p.
                if (_N_cp != null && _N_cp.Beta_N_p > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (_N_sa != null && _N_sa.Beta_N_sa > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (_N_sc != null && _N_sc.Beta_N_sc > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                // V_c is compared only when no supplementary reinforcement is set. When
                // reinforcement is present, V_c's utilization is ignored here and the verdict
                // includes the reinforcement's own IsSuccessful check further down.
                if (_SupplementaryReinforcement == null)
                {
                    if (_V_c != null && _V_c.Beta_V_c > maxStressUtilization)
                    {
                        isSuccessful = false;
                    }
                }

                if (_V_cp != null && _V_cp.Beta_V_cp > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (_V_sa != null && _V_sa.Beta_V_sa > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (_V_sc != null && _V_sc.Beta_V_sc > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                // Both interaction slots are judged on one sub-result each: AnchorRail.Beta for
                // Nsac_Vsac_Interaction, and Concrete.Beta for the slot behind
                // Nc_p_sp_Vc_cp_Interaction.
                if (_Nsac_Vsac_Interaction != null && _Nsac_Vsac_Interaction.AnchorRail.Beta > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (_Nc_p_sp_BetaVc_cp_Interaction != null && _Nc_p_sp_BetaVc_cp_Interaction.Concrete.Beta > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (_V_c_90 != null && _V_c_90.Beta_V_c > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                // The _x slots are auto-properties without backing fields, so they are read
                // through their properties, and each exposes its utilization as Beta.
                if (Vsc_x != null && Vsc_x.Beta > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (Vsa_x != null && Vsa_x.Beta > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (Vcp_x != null && Vcp_x.Beta > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (Vc_x != null && Vc_x.Beta > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (Vc90_x != null && Vc90_x.Beta > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                // Fire exposure slots use their own utilization members, including the combined
                // tension and shear value of the fire interaction slot.
                if (_N_fi_a != null && _N_fi_a.BetaNRd_fi_a > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (_V_fi_a != null && _V_fi_a.BetaVRd_fi_a > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                if (_N_V_fi_a_Interaction != null && _N_V_fi_a_Interaction.BetaNdfia2_BetaVdfia2 > maxStressUtilization)
                {
                    isSuccessful = false;
                }

                // Fatigue and supplementary reinforcement carry their own pass/fail logic, so only
                // their IsSuccessful result counts and no utilization is compared against the
                // limit.
                if (_DeltaN != null)
                {
                    if (!_DeltaN.IsSuccessful)
                    {
                        isSuccessful = false;
                    }
                } 
                
                if (_SupplementaryReinforcement != null)
                {
                    if (!_SupplementaryReinforcement.IsSuccessful)
                    {
                        isSuccessful = false;
                    }
                }
                return isSuccessful;
            }
        }

        IAnchorProofEOTATensionShearInteraction _Beta;
        public IAnchorProofEOTATensionShearInteraction Beta
        {
            get
            {
                return _Beta;
            }

            set
            {
                _Beta = value;
            }
        }

        ITensionAnchorProofEOTA _N_c;
        public ITensionAnchorProofEOTA N_c
        {
            get
            {
                return _N_c;
            }

            set
            {
                _N_c = value;
            }
        }

        /// <summary>
        /// N_p reads and writes the _N_cp field; that field name, not the property name, is the one
        /// IsSuccessful and RemoveMaxProofsWithoutXDirection use.
        /// </summary>
        ITensionAnchorProofEOTA _N_cp;
        public ITensionAnchorProofEOTA N_p
        {
            get
            {
                return _N_cp;
            }

            set
            {
                _N_cp = value;
            }
        }

        ITensionAnchorProofEOTA _N_sa;
        public ITensionAnchorProofEOTA N_sa
        {
            get
            {
                return _N_sa;
            }

            set
            {
                _N_sa = value;
            }
        }

        ITensionAnchorProofEOTA _N_sc;
        public ITensionAnchorProofEOTA N_sc
        {
            get
            {
                return _N_sc;
            }

            set
            {
                _N_sc = value;
            }
        }

        ITensionAnchorProofEOTA _N_sp;
        public ITensionAnchorProofEOTA N_sp
        {
            get
            {
                return _N_sp;
            }

            set
            {
                _N_sp = value;
            }
        }

        public ITensionAnchorProofEOTA N_cb { get; set; }

        IShearAnchorProofEOTA _V_c;
        public IShearAnchorProofEOTA V_c
        {
            get
            {
                return _V_c;
            }

            set
            {
                _V_c = value;
            }
        }

        IShearAnchorProofEOTA _V_cp;
        public IShearAnchorProofEOTA V_cp
        {
            get
            {
                return _V_cp;
            }

            set
            {
                _V_cp = value;
            }
        }

        /// <summary>
        /// V_sa uses the Vsa-specific interface, whose Beta_V_sa is compared in IsSuccessful.
        /// Unlike most slots named without _x, it is cleared only by Clear.
        /// </summary>
        IShearAnchorProofEOTA_Vsa _V_sa;
        public IShearAnchorProofEOTA_Vsa V_sa
        {
            get
            {
                return _V_sa;
            }

            set
            {
                _V_sa = value;
            }
        }

        IShearAnchorProofEOTA _V_sc;
        public IShearAnchorProofEOTA V_sc
        {
            get
            {
                return _V_sc;
            }

            set
            {
                _V_sc = value;
            }
        }

        IAnchorProofEOTATensionShearInteraction _Nsac_Vsac_Interaction;
        public IAnchorProofEOTATensionShearInteraction Nsac_Vsac_Interaction
        {
            get
            {
                return _Nsac_Vsac_Interaction;
            }

            set
            {
                _Nsac_Vsac_Interaction = value;
            }
        }

        /// <summary>
        /// Backing field for Nc_p_sp_Vc_cp_Interaction; the field name contains Beta and the
        /// property name does not.
        /// </summary>
        IAnchorProofEOTATensionShearInteraction _Nc_p_sp_BetaVc_cp_Interaction;
        public IAnchorProofEOTATensionShearInteraction Nc_p_sp_Vc_cp_Interaction
        {
            get
            {
                return _Nc_p_sp_BetaVc_cp_Interaction;
            }

            set
            {
                _Nc_p_sp_BetaVc_cp_Interaction = value;
            }
        }

        IShearAnchorProofEOTA _V_c_90;
        public IShearAnchorProofEOTA V_c_90
        {
            get
            {
                return _V_c_90;
            }

            set
            {
                _V_c_90 = value;
            }
        }

        IAnchorProofEOTATensionShearInteraction _Nc_Vc90_Interaction;
        public IAnchorProofEOTATensionShearInteraction Nc_Vc90_Interaction
        {
            get
            {
                return _Nc_Vc90_Interaction;
            }

            set
            {
                _Nc_Vc90_Interaction = value;
            }
        }

        IFireExposureAnchorProof _N_fi_a;
        public IFireExposureAnchorProof N_fi_a
        {
            get
            {
                return _N_fi_a;
            }

            set
            {
                _N_fi_a = value;
            }
        }

        IFireExposureAnchorProof _V_fi_a;
        public IFireExposureAnchorProof V_fi_a
        {
            get
            {
                return _V_fi_a;
            }

            set
            {
                _V_fi_a = value;
            }
        }

        IFireExposureAnchorProof _N_V_fi_a_Interaction;
        public IFireExposureAnchorProof N_V_fi_a_Interaction
        {
            get
            {
                return _N_V_fi_a_Interaction;
            }

            set
            {
                _N_V_fi_a_Interaction = value;
            }
        }

        IFatigueLoadingAnchorProof _DeltaN;
        public IFatigueLoadingAnchorProof DeltaN
        {
            get
            {
                return _DeltaN;
            }

            set
            {
                _DeltaN = value;
            }
        }

        ISupplementaryReinforcement _SupplementaryReinforcement;
        public ISupplementaryReinforcement SupplementaryReinforcement
        {
            get
            {
                return _SupplementaryReinforcement;
            }

            set
            {
                _SupplementaryReinforcement = value;
            }
        }

        /// <summary>
        /// Each x-direction result has its own interface type, and RemoveMaxProofsWithoutXDirection
        /// leaves all five untouched.
        /// </summary>
        public IVsa_xEOTA Vsa_x { get; set; }
        public IVsc_xEOTA Vsc_x { get; set; }
        public IVcp_xEOTA Vcp_x { get; set; }
        public IVc_xEOTA Vc_x { get; set; }
        public IVc90_xEOTA Vc90_x { get; set; }

        /// <summary>
        /// First empties everything RemoveMaxProofsWithoutXDirection handles, then the x-direction
        /// slots and the fields that method skips. After the call every slot is null and
        /// IsSuccessful returns true.
        /// </summary>
        public void Clear()
        {
            RemoveMaxProofsWithoutXDirection();
            Vsa_x = null;
            Vsc_x = null;
            Vcp_x = null;
            Vc_x = null;
            Vc90_x = null;
            _V_sa = null;
            _N_sp = null;
            N_cb = null;
            _Nc_Vc90_Interaction = null;
        }

        /// <summary>
        /// Writes the fields directly, except Beta, which goes through its property. Because V_sa
        /// and the x-direction slots keep their values, IsSuccessful afterwards depends only on
        /// V_sa, Vsc_x, Vsa_x, Vcp_x, Vc_x and Vc90_x.
        /// </summary>
        public void RemoveMaxProofsWithoutXDirection()
        {
            Beta = null;
            _N_c = null;
            _N_cp = null;
            _N_sa = null;
            _N_sc = null;
            _V_c = null;
            _V_cp = null;
            _V_sc = null;
            _Nsac_Vsac_Interaction = null;
            _Nc_p_sp_BetaVc_cp_Interaction = null;
            _V_c_90 = null;
            _N_fi_a = null;
            _V_fi_a = null;
            _N_V_fi_a_Interaction = null;
            _DeltaN = null;
            _SupplementaryReinforcement = null;

        }
    }
}
