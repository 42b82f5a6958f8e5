/*
 * Aggregates pass/fail over a set of anchors, storing one IAnchor per proof slot under the same
 * slot names as the per-anchor EOTA max proofs. IsSuccessful reads each filled slot's
 * Proof.MaxProofs.IsSuccessful and returns false on the first failure. An empty object, or one
 * whose filled slots all pass, reports success. The slots themselves are plain get/set storage
 * with no logic.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class AnchorMaxProofsEOTATotal : IAnchorMaxProofsEOTATotal
    {
        public AnchorMaxProofsEOTATotal()
        {
        }

        /// <summary>
        /// Each slot is judged by the whole MaxProofs.IsSuccessful of its anchor, not by the single
        /// proof the slot is named after. Proof and MaxProofs are read without null checks, so
        /// every anchor stored here needs both set. The order only decides where the call stops: if
        /// only V_c's anchor fails, it returns false at the V_c line without reading later slots.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                if (DeltaN != null && DeltaN.Proof.MaxProofs.IsSuccessful == false) return false;
                if (N_c != null && N_c.Proof.MaxProofs.IsSuccessful == false) return false;
                if (N_cp != null && N_cp.Proof.MaxProofs.IsSuccessful == false) return false;
                if (N_fi_a != null && N_fi_a.Proof.MaxProofs.IsSuccessful == false) return false;
                if (N_sc != null && N_sc.Proof.MaxProofs.IsSuccessful == false) return false;
                if (N_V_fi_a_Interaction != null && N_V_fi_a_Interaction.Proof.MaxProofs.IsSuccessful == false) return false;
                if (Nsac_Vsac_Interaction != null && Nsac_Vsac_Interaction.Proof.MaxProofs.IsSuccessful == false) return false;
                if (Nc_p_sp_Vc_cp_Interaction != null && Nc_p_sp_Vc_cp_Interaction.Proof.MaxProofs.IsSuccessful == false) return false;
                if (SupplementaryReinforcement != null && SupplementaryReinforcement.Proof.MaxProofs.IsSuccessful == false) return false;
                if (V_c != null && V_c.Proof.MaxProofs.IsSuccessful == false) return false;
                if (V_c_90 != null && V_c_90.Proof.MaxProofs.IsSuccessful == false) return false;
                if (Nc_Vc90_Interaction != null && Nc_Vc90_Interaction.Proof.MaxProofs.IsSuccessful == false) return false;
                if (V_cp != null && V_cp.Proof.MaxProofs.IsSuccessful == false) return false;
                if (V_fi_a != null && V_fi_a.Proof.MaxProofs.IsSuccessful == false) return false;
                if (V_sc != null && V_sc.Proof.MaxProofs.IsSuccessful == false) return false;
                if (Vsa_x != null && Vsa_x.Proof.MaxProofs.IsSuccessful == false) return false;
                if (Vsc_x != null && Vsc_x.Proof.MaxProofs.IsSuccessful == false) return false;
                if (Vc_x != null && Vc_x.Proof.MaxProofs.IsSuccessful == false) return false;
                if (Vc90_x != null && Vc90_x.Proof.MaxProofs.IsSuccessful == false) return false;
                if (Vcp_x != null && Vcp_x.Proof.MaxProofs.IsSuccessful == false) return false;

                return true;
            }
        }

        /// <summary>
        /// Some slots use explicit backing fields and the rest are auto-properties; both behave as
        /// plain storage.
        /// </summary>
        IAnchor _N_c;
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

        IAnchor _N_cp;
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

        /// <summary>
        /// N_sa, V_sa, N_sp and N_cb are stored but not checked in IsSuccessful.
        /// </summary>
        IAnchor _N_sa;
        public IAnchor N_sa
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

        IAnchor _N_sc;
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

        IAnchor _N_sp;
        public IAnchor N_sp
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

        public IAnchor N_cb { get; set; }

        IAnchor _V_c;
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

        IAnchor _V_cp;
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

        IAnchor _V_sa;
        public IAnchor V_sa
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

        IAnchor _V_sc;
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
        /// These auto-property slots are each read once in IsSuccessful.
        /// </summary>
        public IAnchor Nsac_Vsac_Interaction { get; set; }
        public IAnchor Nc_p_sp_Vc_cp_Interaction { get; set; }

        public IAnchor V_c_90 { get; set; }
        public IAnchor Nc_Vc90_Interaction { get; set; }

        public IAnchor N_fi_a { get; set; }
        public IAnchor V_fi_a { get; set; }
        public IAnchor N_V_fi_a_Interaction { get; set; }
        public IAnchor DeltaN { get; set; }
        public IAnchor SupplementaryReinforcement { get; set; }

        public IAnchor Vsa_x { get; set; }
        public IAnchor Vsc_x { get; set; }
        public IAnchor Vcp_x { get; set; }
        public IAnchor Vc_x { get; set; }
        public IAnchor Vc90_x { get; set; }
    }
}
