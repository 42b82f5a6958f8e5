/*
 * Finds, among a rail's anchors, the anchor with the highest utilisation (Beta) for each tension,
 * shear and interaction check, and reports whether every anchor proof passed. SetMaxProofs scans
 * all anchors once and fills an AnchorMaxProofsICCTotal with one winning anchor per check kind.
 * The Set* helpers then pick an overall winner from those per-kind results. Public getters compute
 * lazily and cache results in private fields, building the total first when it is missing. Each
 * anchor's Proof is assumed to be an IAnchorProofICC.
 */
using System.Collections.Generic;

using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    /// <summary>
    /// Results are cached per instance, so anchor proofs that change after a getter has run are not
    /// reflected in the cached values.
    /// </summary>
    internal class AnchorProofTotalICC : IAnchorProofTotalICC
    {
        public AnchorProofTotalICC(IRail rail)
        {
            // The list reference from the rail is kept, and every getter checks its Count before
            // computing.
            anchors = rail.Anchors;
            this.rail = rail;
        }

        private IList<IAnchor> anchors;
        /// <summary>
        /// A null anchor field means no result has been found yet. A getter retries on each read
        /// while its field stays null, for example when no anchor has that check.
        /// </summary>
        private IAnchor maxShearAnchor;
        private IAnchor maxShearParallelToEdgeAnchor;
        private IAnchor maxTensionAnchor;
        private IAnchor maxCombinedShearTensionAnchor;
        /// <summary>
        /// Nullable so that "not yet evaluated" differs from a computed false.
        /// </summary>
        private bool? isSuccessful;
        /// <summary>
        /// Holds the per-check winners that every Set* helper reads.
        /// </summary>
        private AnchorMaxProofsICCTotal maxProofsTotal;
        private IRail rail;
        public bool IsSuccessful
        {
            get
            {
                // With no anchors isSuccessful stays unset, and the rail is reported as failed.
                if (anchors.Count > 0 && !isSuccessful.HasValue) { SetAnchorsIsSuccessful(); }

                return isSuccessful ?? false;
            }
        }
        public IAnchor MaxShearAnchor
        {
            get
            {
                // Once found, the anchor is reused even if maxProofsTotal is rebuilt later.
                if (anchors.Count > 0 && maxShearAnchor == null) { SetMaxShearAnchor(); }
                return maxShearAnchor;
            }
        }
        public IAnchor MaxShearParallelToEdgeAnchor
        {
            get
            {
                if (anchors.Count > 0 && maxShearParallelToEdgeAnchor == null) { SetMaxShearParallelToEdgeAnchor(); }
                return maxShearParallelToEdgeAnchor;
            }
        }
        public IAnchor MaxTensionAnchor
        {
            get
            {
                // Unlike the other getters, this rebuilds maxProofsTotal on every read, before the
                // cached tension anchor is checked. With no anchors this still leaves an empty,
                // non-null total.
                SetMaxProofs();
                if (anchors.Count > 0 && maxTensionAnchor == null) { SetMaxTensionAnchor(); }
                return maxTensionAnchor;
            }
        }
        public IAnchor MaxCombinedShearTensionAnchor
        {
            get
            {
                if (anchors.Count > 0 && maxCombinedShearTensionAnchor == null) { SetMaxCombinedShearTensionAnchor(); }
                return maxCombinedShearTensionAnchor;
            }
        }

        public IAnchorMaxProofsICCTotal MaxLoadedAnchor
        {
            get
            {
                // With no anchors this returns null, unless MaxTensionAnchor has been read, since
                // that getter leaves an empty total in place.
                if (anchors.Count > 0 && maxProofsTotal == null) { SetMaxProofs(); }
                return maxProofsTotal;
            }
        }


        /// <summary>
        /// Starts from true and turns to false when any anchor's proof fails.
        /// </summary>
        private void SetAnchorsIsSuccessful()
        {
            isSuccessful = true;

            for (int a = 0; a < anchors.Count; a++)
            {
                // The loop has no early exit. One failing anchor is enough, and later passing
                // anchors cannot reset the result.
                if (anchors[a].Proof.IsSuccessful == false) { isSuccessful = false; }
            }
        }
        /// <summary>
        /// Chooses the overall shear winner among the four per-kind shear winners (Vcb, Vcp, Vsc,
        /// Vsa) by comparing their Betas.
        /// </summary>
        private void SetMaxShearAnchor()
        {
            if (maxProofsTotal == null) { SetMaxProofs(); }

            // A kind with no winning anchor counts as Beta 0, so it never beats a present kind
            // with positive Beta.
            double beta_Vcb = maxProofsTotal.V_cb == null ? 0 : maxProofsTotal.V_cb.Proof.getAs<IAnchorProofICC>().MaxProofs.V_cb.Vcb.Beta;
            double beta_Vcp = maxProofsTotal.V_cp == null ? 0 : maxProofsTotal.V_cp.Proof.getAs<IAnchorProofICC>().MaxProofs.V_cp.Vcp.Beta;
            double beta_Vsc = maxProofsTotal.V_sc == null ? 0 : maxProofsTotal.V_sc.Proof.getAs<IAnchorProofICC>().MaxProofs.V_sc.Vsc.Beta;
            double beta_Vsa = maxProofsTotal.V_sa == null ? 0 : maxProofsTotal.V_sa.Proof.getAs<IAnchorProofICC>().MaxProofs.V_sa.Vsa.Beta;

            // Ties go to the first branch in the order Vcb, Vcp, Vsc, Vsa. For example, with Betas
            // 0.5, 0.7, 0.7 and 0.2, Vcp is chosen. When all four are null, maxShearAnchor stays
            // null.
            if (maxProofsTotal.V_cb != null && beta_Vcb >= beta_Vcp && beta_Vcb >= beta_Vsc && beta_Vcb >= beta_Vsa) { maxShearAnchor = maxProofsTotal.V_cb; }
            else if (maxProofsTotal.V_cp != null && beta_Vcp >= beta_Vcb && beta_Vcp >= beta_Vsc && beta_Vcp >= beta_Vsa) { maxShearAnchor = maxProofsTotal.V_cp; }
            else if (maxProofsTotal.V_sc != null && beta_Vsc >= beta_Vcb && beta_Vsc >= beta_Vcp && beta_Vsc >= beta_Vsa) { maxShearAnchor = maxProofsTotal.V_sc; }
            else if (maxProofsTotal.V_sa != null && beta_Vsa >= beta_Vcb && beta_Vsa >= beta_Vcp && beta_Vsa >= beta_Vsc) { maxShearAnchor = maxProofsTotal.V_sa; }
        }
        /// <summary>
        /// No comparison is made here; the per-kind Vcb90 winner is taken as is, and it may be
        /// null.
        /// </summary>
        private void SetMaxShearParallelToEdgeAnchor()
        {
            if (maxProofsTotal == null) { SetMaxProofs(); }
            maxShearParallelToEdgeAnchor = maxProofsTotal.V_cb90;
        }
        /// <summary>
        /// Same approach as SetMaxShearAnchor, over six tension kinds; on a tie the order of the
        /// branches decides, from N_cb through N_sb90.
        /// </summary>
        private void SetMaxTensionAnchor()
        {
            if (maxProofsTotal == null) { SetMaxProofs(); }

            double beta_Ncb = maxProofsTotal.N_cb == null ? 0 : maxProofsTotal.N_cb.Proof.getAs<IAnchorProofICC>().MaxProofs.N_cb.Ncb.Beta;
            double beta_Nsb = maxProofsTotal.N_sb == null ? 0 : maxProofsTotal.N_sb.Proof.getAs<IAnchorProofICC>().MaxProofs.N_sb.Nsb.Beta;
            double beta_Nsb90 = maxProofsTotal.N_sb90 == null ? 0 : maxProofsTotal.N_sb90.Proof.getAs<IAnchorProofICC>().MaxProofs.N_sb90.Nsb90.Beta;
            double beta_Npn = maxProofsTotal.N_p == null ? 0 : maxProofsTotal.N_p.Proof.getAs<IAnchorProofICC>().MaxProofs.N_p.Npn.Beta;
            double beta_Nsc = maxProofsTotal.N_sc == null ? 0 : maxProofsTotal.N_sc.Proof.getAs<IAnchorProofICC>().MaxProofs.N_sc.Nsc.Beta;
            double beta_Nsa = maxProofsTotal.N_sa == null ? 0 : maxProofsTotal.N_sa.Proof.getAs<IAnchorProofICC>().MaxProofs.N_sa.Nsa.Beta;

            if (maxProofsTotal.N_cb != null && beta_Ncb >= beta_Npn && beta_Ncb >= beta_Nsc && beta_Ncb >= beta_Nsa && beta_Ncb >= beta_Nsb && beta_Ncb >= beta_Nsb90) { maxTensionAnchor = maxProofsTotal.N_cb; }
            else if (maxProofsTotal.N_p != null && beta_Npn >= beta_Ncb && beta_Npn >= beta_Nsc && beta_Npn >= beta_Nsa && beta_Npn >= beta_Nsb && beta_Npn >= beta_Nsb90) { maxTensionAnchor = maxProofsTotal.N_p; }
            else if (maxProofsTotal.N_sc != null && beta_Nsc >= beta_Ncb && beta_Nsc >= beta_Npn && beta_Nsc >= beta_Nsa && beta_Nsc >= beta_Nsb && beta_Nsc >= beta_Nsb90) { maxTensionAnchor = maxProofsTotal.N_sc; }
            else if (maxProofsTotal.N_sa != null && beta_Nsa >= beta_Ncb && beta_Nsa >= beta_Npn && beta_Nsa >= beta_Nsc && beta_Nsa >= beta_Nsb && beta_Nsa >= beta_Nsb90) { maxTensionAnchor = maxProofsTotal.N_sa; }
            else if (maxProofsTotal.N_sb != null && beta_Nsb >= beta_Npn && beta_Nsb >= beta_Nsc && beta_Nsb >= beta_Nsa && beta_Nsb >= beta_Nsb90) { maxTensionAnchor = maxProofsTotal.N_sb; }
            else if (maxProofsTotal.N_sb90 != null && beta_Nsb90 >= beta_Ncb && beta_Nsb90 >= beta_Npn && beta_Nsb90 >= beta_Nsc && beta_Nsb90 >= beta_Nsa && beta_Nsb90 >= beta_Nsb) { maxTensionAnchor = maxProofsTotal.N_sb90; }
        }
        /// <summary>
        /// Picks between the two interaction winners. The field is cleared first, so a result stays
        /// null when both interactions are missing.
        /// </summary>
        private void SetMaxCombinedShearTensionAnchor()
        {
            if (maxProofsTotal == null) { SetMaxProofs(); }

            maxCombinedShearTensionAnchor = null;

            double beta_Nnc_Vncy_VncxInteraction = maxProofsTotal.Nnc_Vncy_VncxInteraction == null ? 0 : maxProofsTotal.Nnc_Vncy_VncxInteraction.Proof.getAs<IAnchorProofICC>().MaxProofs.Nnc_Vncy_VncxInteraction.Beta;
            double beta_NsaNsc_VsaVsc_VsaxVscxInteraction = maxProofsTotal.NsaNsc_VsaVsc_VsaxVscxInteraction == null ? 0 : maxProofsTotal.NsaNsc_VsaVsc_VsaxVscxInteraction.Proof.getAs<IAnchorProofICC>().MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction.Beta;

            // On equal Betas, the Nnc_Vncy_Vncx interaction is chosen.
            if (maxProofsTotal.Nnc_Vncy_VncxInteraction != null && beta_Nnc_Vncy_VncxInteraction >= beta_NsaNsc_VsaVsc_VsaxVscxInteraction) { maxCombinedShearTensionAnchor = maxProofsTotal.Nnc_Vncy_VncxInteraction; }
            else if (maxProofsTotal.NsaNsc_VsaVsc_VsaxVscxInteraction != null && beta_NsaNsc_VsaVsc_VsaxVscxInteraction >= beta_Nnc_Vncy_VncxInteraction) { maxCombinedShearTensionAnchor = maxProofsTotal.NsaNsc_VsaVsc_VsaxVscxInteraction; }
        }

        /// <summary>
        /// Replaces any previous total with a new one, then walks every anchor and, for each check
        /// kind that anchor has, keeps it if its Beta beats the current holder's. Each holder's
        /// Beta is read back from that anchor's own MaxProofs, not stored separately.
        /// </summary>
        private void SetMaxProofs()
        {
            maxProofsTotal = new AnchorMaxProofsICCTotal();

            // An anchor replaces the holder only when its Beta is higher by more than this amount.
            // For example, a holder at 0.80 is replaced by 0.81 but not by 0.800005, so near-ties
            // keep the earlier anchor in list order.
            double tolerance = 0.00001;

            for (int a = 0; a < anchors.Count; a++)
            {
                // The explicit cast throws InvalidCastException if an anchor's proof does not
                // implement IAnchorProofICC.
                IAnchorMaxProofsICC maxProofs = ((IAnchorProofICC)anchors[a].Proof).MaxProofs;

                #region  comprobamos todas las comprobaciones de tracción

                #region Np
                if (maxProofs.N_p != null)
                {
                    // The first anchor that has a given check always becomes its holder, because
                    // the current holder is null.
                    ITensionAnchorProofICC nP = maxProofsTotal.N_p == null ? null : maxProofsTotal.N_p.Proof.getAs<IAnchorProofICC>().MaxProofs.N_p;
                    // (holder - candidate) < -tolerance is equivalent to candidate > holder +
                    // tolerance.
                    if (nP == null || ((nP.Npn.Beta - maxProofs.N_p.Npn.Beta) < -tolerance)) { maxProofsTotal.N_p = anchors[a]; }
                }
                #endregion

                #region Nsa
                if (maxProofs.N_sa != null)
                {
                    ITensionAnchorProofICC nSa = maxProofsTotal.N_sa == null ? null : maxProofsTotal.N_sa.Proof.getAs<IAnchorProofICC>().MaxProofs.N_sa;
                    if (nSa == null || ((nSa.Nsa.Beta - maxProofs.N_sa.Nsa.Beta) < -tolerance)) { maxProofsTotal.N_sa = anchors[a]; }
                }
                #endregion

                #region Nsc
                if (maxProofs.N_sc != null)
                {
                    ITensionAnchorProofICC nSc = maxProofsTotal.N_sc == null ? null : maxProofsTotal.N_sc.Proof.getAs<IAnchorProofICC>().MaxProofs.N_sc;
                    if (nSc == null || ((nSc.Nsc.Beta - maxProofs.N_sc.Nsc.Beta) < -tolerance)) { maxProofsTotal.N_sc = anchors[a]; }
                }
                #endregion

                #region Ncb
                if (maxProofs.N_cb != null)
                {
                    ITensionAnchorProofICC nCb = maxProofsTotal.N_cb == null ? null : maxProofsTotal.N_cb.Proof.getAs<IAnchorProofICC>().MaxProofs.N_cb;
                    if (nCb == null || ((nCb.Ncb.Beta - maxProofs.N_cb.Ncb.Beta) < -tolerance)) { maxProofsTotal.N_cb = anchors[a]; }
                }
                #endregion

                #region Nsb
                if (maxProofs.N_sb != null)
                {
                    ITensionAnchorProofICC nSb = maxProofsTotal.N_sb == null ? null : maxProofsTotal.N_sb.Proof.getAs<IAnchorProofICC>().MaxProofs.N_sb;
                    if (nSb == null || ((nSb.Nsb.Beta - maxProofs.N_sb.Nsb.Beta) < -tolerance)) { maxProofsTotal.N_sb = anchors[a]; }
                }
                #endregion

                #region Nsb90
                if (maxProofs.N_sb90 != null)
                {
                    ITensionAnchorProofICC nSb = maxProofsTotal.N_sb90 == null ? null : maxProofsTotal.N_sb90.Proof.getAs<IAnchorProofICC>().MaxProofs.N_sb90;
                    if (nSb == null || ((nSb.Nsb90.Beta - maxProofs.N_sb90.Nsb90.Beta) < -tolerance)) { maxProofsTotal.N_sb90 = anchors[a]; }
                }
                #endregion
                #endregion

                #region comprobamos todas las comprobaciones de cortante               

                #region Vcp
                // The shear checks follow the same replace-if-higher rule as the tension checks
                // above.
                if (maxProofs.V_cp != null)
                {
                    IShearAnchorProofICC vCp = maxProofsTotal.V_cp == null ? null : maxProofsTotal.V_cp.Proof.getAs<IAnchorProofICC>().MaxProofs.V_cp;
                    if (vCp == null || ((vCp.Vcp.Beta - maxProofs.V_cp.Vcp.Beta) < -tolerance)) { maxProofsTotal.V_cp = anchors[a]; }
                }

                // The _x variants expose Beta directly, not through a nested proof, but the
                // comparison is the same.
                if (maxProofs.Vcp_x != null)
                {
                    IVcp_xICC vCp_x = maxProofsTotal.Vcp_x == null ? null : maxProofsTotal.Vcp_x.Proof.getAs<IAnchorProofICC>().MaxProofs.Vcp_x;
                    if (vCp_x == null || ((vCp_x.Beta - maxProofs.Vcp_x.Beta) < -tolerance)) { maxProofsTotal.Vcp_x = anchors[a]; }
                }
                #endregion

                #region Vsa
                if (maxProofs.V_sa != null)
                {
                    IShearAnchorProofICC vSa = maxProofsTotal.V_sa == null ? null : maxProofsTotal.V_sa.Proof.getAs<IAnchorProofICC>().MaxProofs.V_sa;
                    if (vSa == null || ((vSa.Vsa.Beta - maxProofs.V_sa.Vsa.Beta) < -tolerance)) { maxProofsTotal.V_sa = anchors[a]; }
                }

                if (maxProofs.Vsa_x != null)
                {
                    IVsa_xICC vSa_x = maxProofsTotal.Vsa_x == null ? null : maxProofsTotal.Vsa_x.Proof.getAs<IAnchorProofICC>().MaxProofs.Vsa_x;
                    if (vSa_x == null || ((vSa_x.Beta - maxProofs.Vsa_x.Beta) < -tolerance)) { maxProofsTotal.Vsa_x = anchors[a]; }
                }
                #endregion

                #region Vsc
                if (maxProofs.V_sc != null)
                {
                    IShearAnchorProofICC vSc = maxProofsTotal.V_sc == null ? null : maxProofsTotal.V_sc.Proof.getAs<IAnchorProofICC>().MaxProofs.V_sc;
                    if (vSc == null || ((vSc.Vsc.Beta - maxProofs.V_sc.Vsc.Beta) < -tolerance)) { maxProofsTotal.V_sc = anchors[a]; }
                }

                if (maxProofs.Vsc_x != null)
                {
                    IVsc_xICC vSc_x = maxProofsTotal.Vsc_x == null ? null : maxProofsTotal.Vsc_x.Proof.getAs<IAnchorProofICC>().MaxProofs.Vsc_x;
                    if (vSc_x == null || ((vSc_x.Beta - maxProofs.Vsc_x.Beta) < -tolerance)) { maxProofsTotal.Vsc_x = anchors[a]; }
                }
                #endregion

                #region Vcb
                if (maxProofs.V_cb != null)
                {
                    IShearAnchorProofICC vCb = maxProofsTotal.V_cb == null ? null : maxProofsTotal.V_cb.Proof.getAs<IAnchorProofICC>().MaxProofs.V_cb;
                    if (vCb == null || ((vCb.Vcb.Beta - maxProofs.V_cb.Vcb.Beta) < -tolerance)) { maxProofsTotal.V_cb = anchors[a]; }
                }

                if (maxProofs.Vcb_x != null)
                {
                    IVcb_xICC vCb_x = maxProofsTotal.Vcb_x == null ? null : maxProofsTotal.Vcb_x.Proof.getAs<IAnchorProofICC>().MaxProofs.Vcb_x;
                    if (vCb_x == null || ((vCb_x.Beta - maxProofs.Vcb_x.Beta) < -tolerance)) { maxProofsTotal.Vcb_x = anchors[a]; }
                }

                if (maxProofs.Vcb_x1 != null)
                {
                    IVcb_x1ICC vCb_x1 = maxProofsTotal.Vcb_x1 == null ? null : maxProofsTotal.Vcb_x1.Proof.getAs<IAnchorProofICC>().MaxProofs.Vcb_x1;
                    if (vCb_x1 == null || ((vCb_x1.Beta - maxProofs.Vcb_x1.Beta) < -tolerance)) { maxProofsTotal.Vcb_x1 = anchors[a]; }
                }
                #endregion

                #region Vcb paralelo al borde
                // This winner feeds MaxShearParallelToEdgeAnchor directly.
                if (maxProofs.V_cb90 != null)
                {
                    IShearAnchorProofICC vCb90 = maxProofsTotal.V_cb90 == null ? null : maxProofsTotal.V_cb90.Proof.getAs<IAnchorProofICC>().MaxProofs.V_cb90;
                    if (vCb90 == null || ((vCb90.Vcb90.Beta - maxProofs.V_cb90.Vcb90.Beta) < -tolerance)) { maxProofsTotal.V_cb90 = anchors[a]; }
                }
                #endregion

                #region Interacción
                // These two winners are the only inputs to SetMaxCombinedShearTensionAnchor.
                if (maxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction != null)
                {
                    IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction tmp = maxProofsTotal.NsaNsc_VsaVsc_VsaxVscxInteraction == null ? null : maxProofsTotal.NsaNsc_VsaVsc_VsaxVscxInteraction.Proof.getAs<IAnchorProofICC>().MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction;
                    if (tmp == null || ((tmp.Beta - maxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction.Beta) < -tolerance)) { maxProofsTotal.NsaNsc_VsaVsc_VsaxVscxInteraction = anchors[a]; }
                }

                if (maxProofs.Nnc_Vncy_VncxInteraction != null)
                {
                    IAnchorProofICCNnc_Vncy_VncxInteraction tmp = maxProofsTotal.Nnc_Vncy_VncxInteraction == null ? null : maxProofsTotal.Nnc_Vncy_VncxInteraction.Proof.getAs<IAnchorProofICC>().MaxProofs.Nnc_Vncy_VncxInteraction;
                    if (tmp == null || ((tmp.Beta - maxProofs.Nnc_Vncy_VncxInteraction.Beta) < -tolerance)) { maxProofsTotal.Nnc_Vncy_VncxInteraction = anchors[a]; }
                }
                #endregion
                #endregion
            }
        }
    }
}
