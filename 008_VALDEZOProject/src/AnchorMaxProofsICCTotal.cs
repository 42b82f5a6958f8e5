/*
 * Records one anchor (IAnchor) per check rather than a result, and judges overall success by
 * asking each recorded anchor's own proof whether all of that anchor's checks passed. The setters
 * are internal, so only code in this assembly fills the slots, and unset slots are null and
 * skipped. IsSuccessful returns false at the first recorded anchor whose proof fails, and true
 * when none fails or none is recorded.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal class AnchorMaxProofsICCTotal : IAnchorMaxProofsICCTotal
    {
        public AnchorMaxProofsICCTotal()
        {

        }

        /// <summary>
        /// Several slots may hold the same anchor, and that anchor is then tested once per slot
        /// with the same outcome each time.
        /// </summary>
        public IAnchor N_cb { get; internal set; }
        public IAnchor N_sb { get; internal set; }
        public IAnchor N_sb90 { get; internal set; }
        public IAnchor N_p { get; internal set; }
        public IAnchor N_sc { get; internal set; }
        public IAnchor N_sa { get; internal set; }

        public IAnchor Ncb_Vcb90_Interaction { get; internal set; }
        public IAnchor Ncb_Vcb_Interaction { get; internal set; }
        public IAnchor Nsa_Vsa_Interaction { get; internal set; }
        public IAnchor Nsc_Vsc_Interaction { get; internal set; }
        public IAnchor V_cb { get; internal set; }
        public IAnchor V_cb90 { get; internal set; }
        public IAnchor V_cp { get; internal set; }
        public IAnchor V_sa { get; internal set; }
        public IAnchor V_sc { get; internal set; }
        public IAnchor Vsa_x { get; internal set; }
        public IAnchor Vsc_x { get; internal set; }
        public IAnchor Vcb_x { get; internal set; }
        public IAnchor Vcb_x1 { get; internal set; }
        public IAnchor Vcp_x { get; internal set; }
        public IAnchor NsaNsc_VsaVsc_VsaxVscxInteraction { get; internal set; }
        public IAnchor Nnc_Vncy_VncxInteraction { get; internal set; }


        /// <summary>
        /// Each test reads the anchor's whole MaxProofs.IsSuccessful, not only the check named by
        /// the slot, so an anchor stored under N_cb fails here if any of its other results is over
        /// the limit. The explicit cast requires every stored anchor's Proof to implement
        /// IAnchorProofICC, and any other type throws InvalidCastException. Because the first
        /// failure returns, the order of the tests changes only how many run, not the result.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                if (N_cb != null && !((IAnchorProofICC)N_cb.Proof).MaxProofs.IsSuccessful) return false;
                if (N_sb != null && !((IAnchorProofICC)N_sb.Proof).MaxProofs.IsSuccessful) return false;
                if (N_sb90 != null && !((IAnchorProofICC)N_sb90.Proof).MaxProofs.IsSuccessful) return false;
                if (N_p != null && !((IAnchorProofICC)N_p.Proof).MaxProofs.IsSuccessful) return false;
                if (N_sc != null && !((IAnchorProofICC)N_sc.Proof).MaxProofs.IsSuccessful) return false;
                if (N_sa != null && !((IAnchorProofICC)N_sa.Proof).MaxProofs.IsSuccessful) return false;
                if (Ncb_Vcb_Interaction != null && !((IAnchorProofICC)Ncb_Vcb_Interaction.Proof).MaxProofs.IsSuccessful) return false;
                if (Nsa_Vsa_Interaction != null && !((IAnchorProofICC)Nsa_Vsa_Interaction.Proof).MaxProofs.IsSuccessful) return false;
                if (Nsc_Vsc_Interaction != null && !((IAnchorProofICC)Nsc_Vsc_Interaction.Proof).MaxProofs.IsSuccessful) return false;
                if (Ncb_Vcb90_Interaction != null && !((IAnchorProofICC)Ncb_Vcb90_Interaction.Proof).MaxProofs.IsSuccessful) return false;
                if (V_cb!=null && !((IAnchorProofICC)V_cb.Proof).MaxProofs.IsSuccessful) return false;
                if (V_cb90 != null && !((IAnchorProofICC)V_cb90.Proof).MaxProofs.IsSuccessful) return false;
                if (V_cp != null && !((IAnchorProofICC)V_cp.Proof).MaxProofs.IsSuccessful) return false;
                if (V_sa != null && !((IAnchorProofICC)V_sa.Proof).MaxProofs.IsSuccessful) return false;
                if (V_sc != null && !((IAnchorProofICC)V_sc.Proof).MaxProofs.IsSuccessful) return false;
                if (Vsa_x != null && !((IAnchorProofICC)Vsa_x.Proof).MaxProofs.IsSuccessful) return false;
                if (Vsc_x != null && !((IAnchorProofICC)Vsc_x.Proof).MaxProofs.IsSuccessful) return false;
                if (Vcb_x != null && !((IAnchorProofICC)Vcb_x.Proof).MaxProofs.IsSuccessful) return false;
                if (Vcb_x1 != null && !((IAnchorProofICC)Vcb_x1.Proof).MaxProofs.IsSuccessful) return false;
                if (Vcp_x != null && !((IAnchorProofICC)Vcp_x.Proof).MaxProofs.IsSuccessful) return false;
                if (NsaNsc_VsaVsc_VsaxVscxInteraction != null && !((IAnchorProofICC)NsaNsc_VsaVsc_VsaxVscxInteraction.Proof).MaxProofs.IsSuccessful) return false;
                if (Nnc_Vncy_VncxInteraction != null && !((IAnchorProofICC)Nnc_Vncy_VncxInteraction.Proof).MaxProofs.IsSuccessful) return false;
                // Reached only when every set slot passed, which includes the case where all slots
                // are null.
                return true;
            }
        }
    }
}
