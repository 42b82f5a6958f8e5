/*
 * Holds one result object per tension, shear and interaction check, reports whether every result
 * that is set stays within ProgramProperties.MaxStressUtilization, and resets the results in two
 * stages. Every property starts null and is filled by outside code. A null property counts as an
 * absent check and never as a failure. Clear wipes everything, while
 * RemoveMaxProofsWithoutXDirection keeps only Vsc_x, Vsa_x, Vcp_x, Vcb_x and Vcb_x1, so callers
 * can drop the other results and rebuild them while those five remain.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project
{    
    internal class AnchorMaxProofsICC : IAnchorMaxProofsICC
    {
        public AnchorMaxProofsICC()
        {
            
        }
        public IAnchorProofICCTensionShearInteraction Beta { get; set; }
        public ITensionAnchorProofICC N_cb { get; set; }
        public ITensionAnchorProofICC N_p { get; set; }
        public ITensionAnchorProofICC N_sc { get; set; }
        public ITensionAnchorProofICC N_sa { get; set; }        
        public ITensionAnchorProofICC N_sb { get; set; }
        public ITensionAnchorProofICC N_sb90 { get; set; }
        public IAnchorProofICCTensionShearInteraction Ncb_Vcb90_Interaction { get; set; }
        public IAnchorProofICCTensionShearInteraction Ncb_Vcb_Interaction { get; set; }
        public IAnchorProofICCTensionShearInteraction Ncb_Vcp_Interaction { get; set; }
        public IAnchorProofICCTensionShearInteraction Nsc_Vsc_Interaction { get; set; }
        public IAnchorProofICCTensionShearInteraction Nsa_Vsa_Interaction { get; set; }
        public IShearAnchorProofICC V_cb { get; set; }
        public IShearAnchorProofICC V_cb90 { get; set; }
        public IShearAnchorProofICC V_cp { get; set; }
        public IShearAnchorProofICC V_sc { get; set; }
        public IShearAnchorProofICC V_sa { get; set; }
        public IVsc_xICC Vsc_x { get; set; }
        public IVsa_xICC Vsa_x { get; set; }
        public IVcp_xICC Vcp_x { get; set; }
        public IVcb_xICC Vcb_x { get; set; }
        public IVcb_x1ICC Vcb_x1 { get; set; }
        public IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction NsaNsc_VsaVsc_VsaxVscxInteraction { get; set; }
        public IAnchorProofICCNnc_Vncy_VncxInteraction Nnc_Vncy_VncxInteraction { get; set; }

        /// <summary>
        /// Starts at true and flips to false for any set result whose utilization is strictly above
        /// the limit. There is no early return, so every test runs after a failure too, and the
        /// order of the tests does not change the answer. With a limit of 1.0, a Beta of exactly
        /// 1.0 passes and 1.01 fails. When every property is null the result is true.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                var res = true;
                // Read once, so every comparison in one call uses the same limit.
                var maxUt = ProgramProperties.MaxStressUtilization;
                // Single checks are read through a nested result object (N_cb.Ncb.Beta,
                // N_p.Npn.Beta), while the interaction and x-named results expose their value
                // directly.
                if (N_cb != null && N_cb.Ncb.Beta > maxUt)
                    res = false;
                if (N_sb != null && N_sb.Nsb.Beta > maxUt)
                    res = false;
                if (N_sb90 != null && N_sb90.Nsb90.Beta > maxUt)
                    res = false;
                if (N_p != null && N_p.Npn.Beta > maxUt)
                    res = false;
                if (N_sc != null && N_sc.Nsc.Beta > maxUt)
                    res = false;
                if (N_sa != null && N_sa.Nsa.Beta > maxUt)
                    res = false;
                if (V_cb != null && V_cb.Vcb.Beta > maxUt)
                    res = false;
                if (V_cp != null && V_cp.Vcp.Beta > maxUt)
                    res = false;
                if (V_sc != null && V_sc.Vsc.Beta > maxUt)
                    res = false;
                if (V_sa != null && V_sa.Vsa.Beta > maxUt)
                    res = false;
                // Each interaction object exposes its combined value under a different member
                // name, so each test names the member that belongs to its property.
                if (Ncb_Vcb_Interaction != null && Ncb_Vcb_Interaction.BetaNcb_BetaVcb > maxUt)
                    res = false;
                if (Ncb_Vcp_Interaction != null && Ncb_Vcp_Interaction.BetaNcb_BetaVcp > maxUt)
                    res = false;
                if (Nsc_Vsc_Interaction != null && Nsc_Vsc_Interaction.Beta_Nsc_Vsc > maxUt)
                    res = false;
                if (Nsa_Vsa_Interaction != null && Nsa_Vsa_Interaction.Beta_Nsa_Vsa > maxUt)
                    res = false;
                if (V_cb90 != null && V_cb90.Vcb90.Beta > maxUt)
                    res = false;
                if (Ncb_Vcb90_Interaction != null && Ncb_Vcb90_Interaction.BetaNcb_BetaVcb90 > maxUt)
                    res = false;
                if (Vsc_x != null && Vsc_x.Beta > maxUt)
                    res = false;
                if (Vsa_x != null && Vsa_x.Beta > maxUt)
                    res = false;
                if (Vcp_x != null && Vcp_x.Beta > maxUt)
                    res = false;
                if (Vcb_x != null && Vcb_x.Beta > maxUt)
                    res = false;
                if (Vcb_x1 != null && Vcb_x1.Beta > maxUt)
                    res = false;
                if (NsaNsc_VsaVsc_VsaxVscxInteraction != null && NsaNsc_VsaVsc_VsaxVscxInteraction.Beta > maxUt)
                    res = false;
                if (Nnc_Vncy_VncxInteraction != null && Nnc_Vncy_VncxInteraction.Beta > maxUt)
                    res = false;
                return res;
            }
        }

        /// <summary>
        /// Runs the partial reset first and then nulls the five results it leaves, so after Clear
        /// every property is null and IsSuccessful returns true until new results are set.
        /// </summary>
        public void Clear()
        {
            RemoveMaxProofsWithoutXDirection();
            Vsc_x = null;
            Vsa_x = null;
            Vcp_x = null;
            Vcb_x = null;
            Vcb_x1 = null;
        }

        /// <summary>
        /// Nulls Beta and every single and interaction result except the five kept by Clear.
        /// NsaNsc_VsaVsc_VsaxVscxInteraction is removed here even though its name contains an x.
        /// </summary>
        public void RemoveMaxProofsWithoutXDirection()
        {
            Beta = null;
            N_cb = null;
            N_p = null;
            N_sc = null;
            N_sa = null;
            N_sb = null;
            N_sb90 = null;
            Ncb_Vcb90_Interaction = null;
            Ncb_Vcb_Interaction = null;
            Ncb_Vcp_Interaction = null;
            Nsc_Vsc_Interaction = null;
            Nsa_Vsa_Interaction = null;
            V_cb = null;
            V_cb90 = null;
            V_cp = null;
            V_sc = null;
            V_sa = null;
            NsaNsc_VsaVsc_VsaxVscxInteraction = null;
            Nnc_Vncy_VncxInteraction = null;
        }
    }
}
