/*
 * Groups sixteen anchor slots, each holding the anchor that governs one check, and reports whether
 * all the filled slots pass. The six N_ and V_ slots use explicit backing fields and the rest use
 * auto-properties. All of them start null and are set from outside. IsSuccessful reads each
 * non-null slot's Proof as IAnchorProofETAD and combines their MaxProofs results.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class AnchorMaxProofsETADTotal : IAnchorMaxProofsETADTotal
    {
        /// <summary>
        /// Backing fields for the six base tension and shear slots. An unset slot stays null and
        /// IsSuccessful skips it.
        /// </summary>
        private IAnchor _N_c;
        private IAnchor _N_cp;
        private IAnchor _N_sc;
        private IAnchor _V_c;
        private IAnchor _V_cp;
        private IAnchor _V_sc;
    
        public AnchorMaxProofsETADTotal()
        {

        }

        public IAnchor N_c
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

        public IAnchor N_cp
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

        public IAnchor N_sc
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

        public IAnchor V_c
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

        public IAnchor V_cp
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

        public IAnchor V_sc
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

        /// <summary>
        /// The remaining slots follow the same rule as the field-backed ones: null means not set,
        /// and IsSuccessful skips the slot.
        /// </summary>
        public IAnchor Nc_Vcp_Interaction { get; set; }

        public IAnchor Nc_Vc_Interaction { get; set; }

        public IAnchor Nsc_Vsc_Interaction { get; set; }

        public IAnchor V_c_90 { get; set; }

        public IAnchor Nc_Vc90_Interaction { get; set; }

        public IAnchor N_fi_a { get; set; }

        public IAnchor V_fi_a { get; set; }

        public IAnchor N_V_fi_a_Interaction { get; set; }

        public IAnchor DeltaN { get; set; }

        public IAnchor SupplementaryReinforcement { get; set; }

        /// <summary>
        /// True when no filled slot fails, which includes the case where every slot is null. The ||
        /// chain stops at the first failing slot, so the proofs after it are never read.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                // Each Proof is cast directly to IAnchorProofETAD, so an anchor carrying another
                // proof type throws InvalidCastException instead of counting as failed. For
                // example, if N_c passes and V_c fails, the result is false at the V_c test, and
                // V_c_90 and the later tests are not evaluated.
                if ((DeltaN != null && !((IAnchorProofETAD)DeltaN.Proof).MaxProofs.IsSuccessful) ||
                    (N_c != null && !((IAnchorProofETAD)N_c.Proof).MaxProofs.IsSuccessful) ||
                    (N_cp != null && !((IAnchorProofETAD)N_cp.Proof).MaxProofs.IsSuccessful) ||
                    (N_fi_a != null && !((IAnchorProofETAD)N_fi_a.Proof).MaxProofs.IsSuccessful) ||
                    (N_sc != null && !((IAnchorProofETAD)N_sc.Proof).MaxProofs.IsSuccessful) ||
                    (N_V_fi_a_Interaction != null && !((IAnchorProofETAD)N_V_fi_a_Interaction.Proof).MaxProofs.IsSuccessful) ||                    
                    (Nc_Vc_Interaction != null && !((IAnchorProofETAD)Nc_Vc_Interaction.Proof).MaxProofs.IsSuccessful) ||  
                    (Nc_Vcp_Interaction != null && !((IAnchorProofETAD)Nc_Vcp_Interaction.Proof).MaxProofs.IsSuccessful) ||
                    (Nsc_Vsc_Interaction != null && !((IAnchorProofETAD)Nsc_Vsc_Interaction.Proof).MaxProofs.IsSuccessful) ||
                    (SupplementaryReinforcement != null && !((IAnchorProofETAD)SupplementaryReinforcement.Proof).MaxProofs.IsSuccessful) ||
                    (V_c != null && !((IAnchorProofETAD)V_c.Proof).MaxProofs.IsSuccessful) ||
                    (V_c_90 != null && !((IAnchorProofETAD)V_c_90.Proof).MaxProofs.IsSuccessful) ||
                    (Nc_Vc90_Interaction != null && !((IAnchorProofETAD)Nc_Vc90_Interaction.Proof).MaxProofs.IsSuccessful) ||
                    (V_cp != null && !((IAnchorProofETAD)V_cp.Proof).MaxProofs.IsSuccessful) ||
                    (V_fi_a != null && !((IAnchorProofETAD)V_fi_a.Proof).MaxProofs.IsSuccessful) ||
                    (V_sc != null && !((IAnchorProofETAD)V_sc.Proof).MaxProofs.IsSuccessful) 
                    )
                    return false;

                // Reached only when every non-null slot has reported success.
                return true;
            }
        }
    }
}
