using System;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal partial class AnchorProofTotalEOTA
    {
        /// <summary>
        /// A later anchor replaces the kept one only if its Beta is higher by more than this, so
        /// on near-ties the first anchor in the list wins (as in AnchorProofTotalICC).
        /// </summary>
        private const double Tolerance = 0.00001;

        /// <summary>
        /// Keeps, for each check of the anchors' own MaxProofs, the anchor with the highest Beta;
        /// a check that no anchor carries stays null. Every proof must be an IAnchorProofEOTA.
        /// </summary>
        private void SetMaxProofs()
        {
            var total = new AnchorMaxProofsEOTATotal();

            foreach (var anchor in anchors)
            {
                total.N_c = Max(total.N_c, anchor, p => p.N_c?.Beta_N_c);
                total.N_cp = Max(total.N_cp, anchor, p => p.N_p?.Beta_N_p);
                total.N_sa = Max(total.N_sa, anchor, p => p.N_sa?.Beta_N_sa);
                total.N_sc = Max(total.N_sc, anchor, p => p.N_sc?.Beta_N_sc);
                total.N_sp = Max(total.N_sp, anchor, p => p.N_sp?.Nsp?.Beta);
                total.N_cb = Max(total.N_cb, anchor, p => p.N_cb?.Ncb?.Beta);

                total.V_c = Max(total.V_c, anchor, p => p.V_c?.Beta_V_c);
                total.V_cp = Max(total.V_cp, anchor, p => p.V_cp?.Beta_V_cp);
                total.V_sa = Max(total.V_sa, anchor, p => p.V_sa?.Beta_V_sa);
                total.V_sc = Max(total.V_sc, anchor, p => p.V_sc?.Beta_V_sc);
                total.V_c_90 = Max(total.V_c_90, anchor, p => p.V_c_90?.Beta_V_c);

                total.Vsa_x = Max(total.Vsa_x, anchor, p => p.Vsa_x?.Beta);
                total.Vsc_x = Max(total.Vsc_x, anchor, p => p.Vsc_x?.Beta);
                total.Vcp_x = Max(total.Vcp_x, anchor, p => p.Vcp_x?.Beta);
                total.Vc_x = Max(total.Vc_x, anchor, p => p.Vc_x?.Beta);
                total.Vc90_x = Max(total.Vc90_x, anchor, p => p.Vc90_x?.Beta);

                total.Nsac_Vsac_Interaction = Max(total.Nsac_Vsac_Interaction, anchor, p => p.Nsac_Vsac_Interaction?.Beta);
                total.Nc_p_sp_Vc_cp_Interaction = Max(total.Nc_p_sp_Vc_cp_Interaction, anchor, p => p.Nc_p_sp_Vc_cp_Interaction?.Beta);
                total.Nc_Vc90_Interaction = Max(total.Nc_Vc90_Interaction, anchor, p => (p as AnchorMaxProofsEOTA)?.Nc_Vc90_Interaction?.Beta);

                total.N_fi_a = Max(total.N_fi_a, anchor, p => p.N_fi_a?.BetaNRd_fi_a);
                total.V_fi_a = Max(total.V_fi_a, anchor, p => p.V_fi_a?.BetaVRd_fi_a);
                total.N_V_fi_a_Interaction = Max(total.N_V_fi_a_Interaction, anchor, p => p.N_V_fi_a_Interaction?.BetaNdfia2_BetaVdfia2);
                total.DeltaN = Max(total.DeltaN, anchor, p => p.DeltaN?.BetaDeltaNRd_a);
                total.SupplementaryReinforcement = Max(total.SupplementaryReinforcement, anchor, p => p.SupplementaryReinforcement?.Beta);
            }

            maxProofsTotal = total;
        }

        /// <summary>
        /// Returns candidate when it carries the check (beta not null) and beats the kept anchor;
        /// otherwise the kept anchor.
        /// </summary>
        private static IAnchor Max(IAnchor kept, IAnchor candidate, Func<IAnchorMaxProofsEOTA, double?> beta)
        {
            double? candidateBeta = beta(((IAnchorProofEOTA)candidate.Proof).MaxProofs);
            if (candidateBeta == null)
                return kept;
            if (kept == null)
                return candidate;
            return beta(((IAnchorProofEOTA)kept.Proof).MaxProofs) - candidateBeta < -Tolerance ? candidate : kept;
        }
    }
}
