/*
 * Holds the governing proof result for each check type (tension, shear, tension–shear interaction,
 * fire, fatigue and supplementary reinforcement) and derives one pass/fail flag from them. Callers
 * fill the slots through the property setters, and any slot left null is skipped by IsSuccessful.
 * Each present utilization is compared against ProgramProperties.MaxStressUtilization. Fatigue and
 * supplementary reinforcement instead report their own IsSuccessful.
 * RemoveMaxProofsWithoutXDirection empties every slot except _Nc_Vc90_Interaction, and Clear calls
 * it and then also empties that one.
 */
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Project
{
    internal class AnchorMaxProofsETAD : IAnchorMaxProofsETAD
    {
        private IAnchorProofETADTensionShearInteraction _Beta;
        private ITensionAnchorProofETAD _N_c;
        private ITensionAnchorProofETAD _N_cp;
        private ITensionAnchorProofETAD _N_sc;
        private IShearAnchorProofETAD _V_c;
        private IShearAnchorProofETAD _V_cp;
        private IShearAnchorProofETAD _V_sc;
        private IAnchorProofETADTensionShearInteraction _Nc_Vc_Interaction;
        private IAnchorProofETADTensionShearInteraction _Nc_Vcp_Interaction;
        private IAnchorProofETADTensionShearInteraction _Nsc_Vsc_Interaction;
        private IShearAnchorProofETAD _V_c_90;
        private IAnchorProofETADTensionShearInteraction _Nc_Vc90_Interaction;
        private IFireExposureAnchorProof _N_fi_a;
        private IFireExposureAnchorProof _V_fi_a;
        private IFireExposureAnchorProof _N_V_fi_a_Interaction;
        private IFatigueLoadingAnchorProof _DeltaN;
        private ISupplementaryReinforcement _SupplementaryReinforcement;

        public bool IsSuccessful
        {
            get
            {
                // Each check below can only turn the flag false, so every check runs and their
                // order does not change the result. With all slots null the getter returns true.
                bool isSuccessful = true;
                // All comparisons are strict greater-than, so a utilization equal to the limit
                // passes: with a limit of 1.0, 1.0 passes and 1.01 fails.
                double maxStressUtilization = ProgramProperties.MaxStressUtilization;
                // Tension
                if (_N_c != null && _N_c.Beta_N_c > maxStressUtilization) { isSuccessful = false; }
                if (_N_cp != null && _N_cp.Beta_N_cp > maxStressUtilization) { isSuccessful = false; }
                if (_N_sc != null && _N_sc.Beta_N_sc > maxStressUtilization) { isSuccessful = false; }

                // Shear loading proofs
                // Concrete edge failure only evaluated when no supplementary reinforcement exists
                if (_SupplementaryReinforcement == null && _V_c != null && _V_c.Beta_V_c > maxStressUtilization) { isSuccessful = false; }
                if (_V_cp != null && _V_cp.Beta_V_cp > maxStressUtilization) { isSuccessful = false; }
                if (_V_sc != null && _V_sc.Beta_V_sc > maxStressUtilization) { isSuccessful = false; }

                // Interaction tension/concrete cone withoutShear reinforcement
                // Only evaluated when shear reinforcement not exists
                if (_SupplementaryReinforcement == null && _Nc_Vc_Interaction != null && Math.Min(_Nc_Vc_Interaction.BetaNc_BetaVc_Div_1dot2, _Nc_Vc_Interaction.BetaNc15_BetaVc15) > maxStressUtilization) { isSuccessful = false; }
                // A failure needs both interaction forms to exceed the limit, because the smaller
                // one is compared. For example, 0.95 and 1.18 give a minimum of 0.95, which passes
                // against 1.0. Unlike the Nc–Vc check above, this one runs whether or not
                // supplementary reinforcement is present.
                if (_Nc_Vcp_Interaction != null && Math.Min(_Nc_Vcp_Interaction.BetaNc_BetaVcp_Div_1dot2, _Nc_Vcp_Interaction.BetaNc15_BetaVcp15) > maxStressUtilization) { isSuccessful = false; }

                // The steel interaction has only the squared-sum form, so there is no minimum to
                // take here.
                if (_Nsc_Vsc_Interaction != null && _Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2 > maxStressUtilization) { isSuccessful = false; }

                // The 90 shear slot is checked even when supplementary reinforcement exists,
                // unlike _V_c above.
                if (_V_c_90 != null && _V_c_90.Beta_V_c > maxStressUtilization) { isSuccessful = false; }

                // Uses the same minimum-of-two-forms rule as the Nc–Vcp check, and is also not
                // gated by supplementary reinforcement.
                if (_Nc_Vc90_Interaction != null && Math.Min(_Nc_Vc90_Interaction.BetaNc_BetaVc_Div_1dot2, _Nc_Vc90_Interaction.BetaNc15_BetaVc15) > maxStressUtilization) { isSuccessful = false; }

                // Fire exposure proofs
                if (_N_fi_a != null && _N_fi_a.BetaNRd_fi_a > maxStressUtilization) { isSuccessful = false; }
                // Fire checks compare against the same limit as the ambient checks.
                if (_V_fi_a != null && _V_fi_a.BetaVRd_fi_a > maxStressUtilization) { isSuccessful = false; }
                if (_N_V_fi_a_Interaction != null && _N_V_fi_a_Interaction.BetaNdfia2_BetaVdfia2 > maxStressUtilization) { isSuccessful = false; }

                // Fatigue loading
                if (_DeltaN != null && !_DeltaN.IsSuccessful) { isSuccessful = false; }

                // Supplementary Reinforce Proofs
                if (_SupplementaryReinforcement != null && !_SupplementaryReinforcement.IsSuccessful) { isSuccessful = false; }

                return isSuccessful;
            }
        }
        public IAnchorProofETADTensionShearInteraction Beta { get => _Beta; set => _Beta = value; }
        public ITensionAnchorProofETAD N_c { get => _N_c; set => _N_c = value; }
        public ITensionAnchorProofETAD N_cp { get => _N_cp; set => _N_cp = value; }
        public ITensionAnchorProofETAD N_sc { get => _N_sc; set => _N_sc = value; }
        public IShearAnchorProofETAD V_c { get => _V_c; set => _V_c = value; }
        public IShearAnchorProofETAD V_cp { get => _V_cp; set => _V_cp = value; }
        public IShearAnchorProofETAD V_sc { get => _V_sc; set => _V_sc = value; }
        public IAnchorProofETADTensionShearInteraction Nc_Vc_Interaction { get => _Nc_Vc_Interaction; set => _Nc_Vc_Interaction = value; }
        public IAnchorProofETADTensionShearInteraction Nc_Vcp_Interaction { get => _Nc_Vcp_Interaction; set => _Nc_Vcp_Interaction = value; }
        public IAnchorProofETADTensionShearInteraction Nsc_Vsc_Interaction { get => _Nsc_Vsc_Interaction; set => _Nsc_Vsc_Interaction = value; }
        public IShearAnchorProofETAD V_c_90 { get => _V_c_90; set => _V_c_90 = value; }
        public IAnchorProofETADTensionShearInteraction Nc_Vc90_Interaction { get => _Nc_Vc90_Interaction; set => _Nc_Vc90_Interaction = value; }
        public IFireExposureAnchorProof N_fi_a { get => _N_fi_a; set => _N_fi_a = value; }
        public IFireExposureAnchorProof V_fi_a { get => _V_fi_a; set => _V_fi_a = value; }
        public IFireExposureAnchorProof N_V_fi_a_Interaction { get => _N_V_fi_a_Interaction; set => _N_V_fi_a_Interaction = value; }
        public IFatigueLoadingAnchorProof DeltaN { get => _DeltaN; set => _DeltaN = value; }
        public ISupplementaryReinforcement SupplementaryReinforcement { get => _SupplementaryReinforcement; set => _SupplementaryReinforcement = value; }
        /// <summary>
        /// Calling RemoveMaxProofsWithoutXDirection first and then nulling the remaining slot
        /// leaves every slot empty, so IsSuccessful returns true afterwards.
        /// </summary>
        public void Clear()
        {
            RemoveMaxProofsWithoutXDirection();
            _Nc_Vc90_Interaction = null;
        }
        /// <summary>
        /// _Nc_Vc90_Interaction is not cleared here; Clear resets it separately.
        /// </summary>
        public void RemoveMaxProofsWithoutXDirection()
        {
            // After this method runs, IsSuccessful can still fail through the surviving
            // _Nc_Vc90_Interaction slot, because all other checks read as absent.
            _Beta = null;
            _N_c = null;
            _N_cp = null;
            _N_sc = null;
            _V_c = null;
            _V_cp = null;
            _V_sc = null;
            _Nc_Vc_Interaction = null;
            _Nc_Vcp_Interaction = null;
            _Nsc_Vsc_Interaction = null;
            _V_c_90 = null;
            _N_fi_a = null;
            _V_fi_a = null;
            _N_V_fi_a_Interaction = null;
            _DeltaN = null;
            _SupplementaryReinforcement = null;
        }
    }
}
