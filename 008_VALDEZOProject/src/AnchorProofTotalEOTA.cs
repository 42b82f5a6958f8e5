/*
 * Picks, from a rail's anchor list, the anchors that govern each proof and works out whether all
 * anchors pass. Each answer is computed lazily on first read and cached in a field. Most getters
 * skip the work when the list is empty and then return null or false. The max-anchor selectors
 * share maxProofsTotal, which SetMaxProofs fills and each selector ensures before reading it. From
 * its slots they choose the anchor with the largest Beta value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal partial class AnchorProofTotalEOTA : IAnchorProofTotalEOTA
    {
        /// <summary>
        /// Held by reference, so cached results are not recomputed if the list changes after a
        /// getter has run.
        /// </summary>
        private IList<IAnchor> anchors;

        private IAnchor maxShearAnchor;
        private IAnchor maxShearParallelToEdgeAnchor;
        private IAnchor maxTensionAnchor;
        private IAnchor maxCombinedShearTensionAnchor;

        /// <summary>
        /// Null until first computed, so the cache can tell "not yet checked" apart from false.
        /// </summary>
        private bool? isSuccessful;
        private IAnchorMaxProofsEOTATotal maxProofsTotal;


        public AnchorProofTotalEOTA(IList<IAnchor> anchors)
        {
            this.anchors = anchors;
        }

        public bool IsSuccessful
        {
            get 
            {
                // With no anchors isSuccessful stays null, and the rail is reported as failed.
                if (anchors.Count > 0 && !isSuccessful.HasValue)
                    this.SetAnchorsIsSuccessful();
                return isSuccessful ?? false;
            }
        }

        public IAnchor MaxShearAnchor
        {
            get 
            {
                // A null result is not cached, so when no candidate exists the selection reruns on
                // each read.
                if (anchors.Count > 0 && maxShearAnchor == null)
                    SetMaxShearAnchor();
                return maxShearAnchor;
            }
        }

        public IAnchor MaxShearParallelToEdgeAnchor
        {
            get
            {
                if (anchors.Count > 0 && maxShearParallelToEdgeAnchor == null)
                    SetMaxShearParallelToEdgeAnchor();
                return maxShearParallelToEdgeAnchor;
            }
        }

        public IAnchor MaxTensionAnchor
        {
            get 
            {
                // SetMaxProofs runs on every read of this getter, even with no anchors, before the
                // cached tension anchor is checked.
                SetMaxProofs();
                if (anchors.Count > 0 && maxTensionAnchor == null)
                    SetMaxTensionAnchor();
                return maxTensionAnchor;
            }
        }

        public IAnchor MaxCombinedShearTensionAnchor
        {
            get 
            {
                if (anchors.Count > 0 && maxCombinedShearTensionAnchor == null)                
                    SetMaxCombinedShearTensionAnchor();                
                return maxCombinedShearTensionAnchor;
            }
        }

        public IAnchorMaxProofsEOTATotal MaxLoadedAnchor
        {
            get
            {
                if (anchors.Count > 0 && maxProofsTotal == null)
                    SetMaxProofs();
                return maxProofsTotal;
            }
        }

        private void SetAnchorsIsSuccessful()
        {
            // Starts true and is cleared by any failing anchor. The loop visits every anchor
            // without stopping early.
            isSuccessful = true;
            for (int i = 0; i < anchors.Count; i++)
            {
                if (!anchors[i].Proof.MaxProofs.IsSuccessful)
                    isSuccessful = false;
            }
        }

        private void SetMaxShearAnchor()
        {
            if (maxProofsTotal == null)
                SetMaxProofs();

            var list = new List<Tuple<double, IAnchor>>();

            if (maxProofsTotal.V_c != null)
                list.Add(new Tuple<double, IAnchor>(maxProofsTotal.V_c.Proof.getAs<IAnchorProofEOTA>().MaxProofs.V_c.Beta_V_c, maxProofsTotal.V_c));

            if (maxProofsTotal.V_cp != null)
                list.Add(new Tuple<double, IAnchor>(maxProofsTotal.V_cp.Proof.getAs<IAnchorProofEOTA>().MaxProofs.V_cp.Beta_V_cp, maxProofsTotal.V_cp));

            // OrderByDescending is stable, so on equal Beta the V_c anchor, added first, wins.
            // With neither slot set the result is null. For example, Beta_V_c 0.8 and Beta_V_cp
            // 0.95 selects the V_cp anchor.
            maxShearAnchor = list.OrderByDescending(n => n.Item1).Select(n => n.Item2).FirstOrDefault();
        }

        private void SetMaxShearParallelToEdgeAnchor()
        {
            if (maxProofsTotal == null)
                SetMaxProofs();
            // Taken straight from the V_c_90 slot, with no Beta comparison.
            maxShearParallelToEdgeAnchor = maxProofsTotal.V_c_90;
            
        }

        private void SetMaxTensionAnchor()
        {
            if (maxProofsTotal == null)
                SetMaxProofs();

            var list = new List<Tuple<double, IAnchor>>();

            if (maxProofsTotal.N_c != null)
                list.Add(new Tuple<double, IAnchor>(maxProofsTotal.N_c.Proof.getAs<IAnchorProofEOTA>().MaxProofs.N_c.Beta_N_c, maxProofsTotal.N_c));

            // For the N_cp slot, the Beta value is read from the proof's N_p entry.
            if (maxProofsTotal.N_cp != null)
                list.Add(new Tuple<double, IAnchor>(maxProofsTotal.N_cp.Proof.getAs<IAnchorProofEOTA>().MaxProofs.N_p.Beta_N_p, maxProofsTotal.N_cp));

            if (maxProofsTotal.N_sc != null)
                list.Add(new Tuple<double, IAnchor>(maxProofsTotal.N_sc.Proof.getAs<IAnchorProofEOTA>().MaxProofs.N_sc.Beta_N_sc, maxProofsTotal.N_sc));

            if (maxProofsTotal.N_sa != null)
                list.Add(new Tuple<double, IAnchor>(maxProofsTotal.N_sa.Proof.getAs<IAnchorProofEOTA>().MaxProofs.N_sa.Beta_N_sa, maxProofsTotal.N_sa));

            // Same rule as the shear pick: the largest Beta wins, and a tie goes to the earlier
            // slot in the order N_c, N_cp, N_sc, N_sa.
            maxTensionAnchor = list.OrderByDescending(n => n.Item1).Select(n => n.Item2).FirstOrDefault();
        }

        private void SetMaxCombinedShearTensionAnchor()
        {
            if (maxProofsTotal == null)
                SetMaxProofs();

            // Cleared first so that a previous choice never survives when both interaction slots
            // are null.
            maxCombinedShearTensionAnchor = null;
            // A missing interaction slot counts as Beta 0 in the comparison.
            var beta1 = maxProofsTotal.Nc_p_sp_Vc_cp_Interaction == null ? 0 : maxProofsTotal.Nc_p_sp_Vc_cp_Interaction.Proof.getAs<IAnchorProofEOTA>().MaxProofs.Nc_p_sp_Vc_cp_Interaction.Beta;
            var beta2 = maxProofsTotal.Nsac_Vsac_Interaction == null ? 0 : maxProofsTotal.Nsac_Vsac_Interaction.Proof.getAs<IAnchorProofEOTA>().MaxProofs.Nsac_Vsac_Interaction.Beta;


            // Ties go to the Nc_p_sp_Vc_cp interaction. For example, beta1 0.7 and beta2 0.9 fails
            // this test and selects Nsac_Vsac, while 0.9 and 0.9 selects Nc_p_sp_Vc_cp.
            if (maxProofsTotal.Nc_p_sp_Vc_cp_Interaction != null && beta1 >= beta2)
                maxCombinedShearTensionAnchor = maxProofsTotal.Nc_p_sp_Vc_cp_Interaction;
            else
                if (maxProofsTotal.Nsac_Vsac_Interaction != null && beta2 >= beta1)
                    maxCombinedShearTensionAnchor = maxProofsTotal.Nsac_Vsac_Interaction;
        }
    }
}
