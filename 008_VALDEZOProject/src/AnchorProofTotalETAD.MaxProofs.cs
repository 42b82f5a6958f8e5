using System;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal partial class AnchorProofTotalETAD
    {
        /// <summary>
        /// A later anchor replaces the kept one only if its Beta is higher by more than this, so
        /// on near-ties the first anchor in the list wins (as in AnchorProofTotalICC).
        /// </summary>
        private const double Tolerance = 0.00001;

        /// <summary>
        /// Keeps, for each check of the anchors' own MaxProofs, the anchor with the highest Beta;
        /// a check that no anchor carries stays null. An interaction counts with the smaller of
        /// its two criteria, as in AnchorMaxProofsETAD.IsSuccessful. Every proof must be an
        /// IAnchorProofETAD.
        /// </summary>
        private void SetMaxProofs()
        {
            var total = new AnchorMaxProofsETADTotal();

            foreach (var anchor in anchors)
            {
                total.N_c = Max(total.N_c, anchor, p => p.N_c?.Beta_N_c);
                total.N_cp = Max(total.N_cp, anchor, p => p.N_cp?.Beta_N_cp);
                total.N_sc = Max(total.N_sc, anchor, p => p.N_sc?.Beta_N_sc);

                total.V_c = Max(total.V_c, anchor, p => p.V_c?.Beta_V_c);
                total.V_cp = Max(total.V_cp, anchor, p => p.V_cp?.Beta_V_cp);
                total.V_sc = Max(total.V_sc, anchor, p => p.V_sc?.Beta_V_sc);
                total.V_c_90 = Max(total.V_c_90, anchor, p => p.V_c_90?.Beta_V_c);

                total.Nc_Vc_Interaction = Max(total.Nc_Vc_Interaction, anchor, p => p.Nc_Vc_Interaction?.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2);
                total.Nc_Vcp_Interaction = Max(total.Nc_Vcp_Interaction, anchor, p => p.Nc_Vcp_Interaction?.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2);
                total.Nsc_Vsc_Interaction = Max(total.Nsc_Vsc_Interaction, anchor, p => p.Nsc_Vsc_Interaction?.BetaNsc2_BetaVsc2);
                total.Nc_Vc90_Interaction = Max(total.Nc_Vc90_Interaction, anchor, p => p.Nc_Vc90_Interaction?.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2);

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
        private static IAnchor Max(IAnchor kept, IAnchor candidate, Func<IAnchorMaxProofsETAD, double?> beta)
        {
            double? candidateBeta = beta(((IAnchorProofETAD)candidate.Proof).MaxProofs);
            if (candidateBeta == null)
                return kept;
            if (kept == null)
                return candidate;
            return beta(((IAnchorProofETAD)kept.Proof).MaxProofs) - candidateBeta < -Tolerance ? candidate : kept;
        }
    }
}
