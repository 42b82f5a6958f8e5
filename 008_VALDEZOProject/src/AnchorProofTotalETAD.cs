/*
 * Aggregates the per-anchor proofs of a list of anchors into an overall pass/fail and into the
 * single anchor with the highest utilization for shear, edge-parallel shear, tension and combined
 * tension–shear. Each result is computed on its first read and then reused while its field is
 * non-null. Every anchor's Proof is cast to IAnchorProofETAD and its sub-proofs are read directly,
 * so the list must hold such proofs with those sub-proofs assigned. With an empty list, the anchor
 * getters return null and IsSuccessful returns false.
 */
using VALDEZO.Contracts;
using System.Collections.Generic;
using System;
using SellaVia.Services;

using System.Linq;

namespace VALDEZO.Project
{
    internal partial class AnchorProofTotalETAD : IAnchorProofTotalETAD
    {
        private IList<IAnchor> anchors;
        private IAnchor maxShearAnchor;
        private IAnchor maxShearParallelToEdgeAnchor;
        private IAnchor maxTensionAnchor;
        private IAnchor maxCombinedShearTensionAnchor;
        private bool? isSuccessful;
        private IAnchorMaxProofsETADTotal maxProofsTotal;

        public AnchorProofTotalETAD(IList<IAnchor> anchors)
        {
            // The list reference is kept, not copied, and it is read again on each lazy
            // computation.
            this.anchors = anchors;
        }

        /// <summary>
        /// The result is computed once and cached. With no anchors the cache stays null, and the
        /// rail is reported as failed.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                if (anchors.Count > 0 && isSuccessful == null)
                {
                    SetAnchorsIsSuccessful();
                }
                return isSuccessful ?? false;
            }
        }

        public IAnchor MaxShearAnchor
        {
            get
            {
                if (anchors.Count > 0 && maxShearAnchor == null)
                {
                    SetMaxShearAnchor();
                }
                return maxShearAnchor;
            }
        }

        public IAnchor MaxShearParallelToEdgeAnchor
        {
            get
            {
                if (anchors.Count > 0 && maxShearParallelToEdgeAnchor == null)
                {
                    // When no anchor has an edge-parallel proof, the null result is
                    // indistinguishable from "not computed", so the search reruns on every read.
                    SetMaxShearParallelToEdgeAnchor();
                }
                return maxShearParallelToEdgeAnchor;
            }
        }

        public IAnchor MaxTensionAnchor
        {
            get
            {
                // SetMaxProofs runs on every read of this property, independent of whether the
                // tension anchor is already cached.
                SetMaxProofs();
                if (anchors.Count > 0 && maxTensionAnchor == null)
                {
                    SetMaxTensionAnchor();
                }
                return maxTensionAnchor;
            }
        }
        public IAnchor MaxCombinedShearTensionAnchor
        {
            get
            {
                if (anchors.Count > 0 && maxCombinedShearTensionAnchor == null)
                {
                    SetMaxCombinedShearTensionAnchor();
                }
                return maxCombinedShearTensionAnchor;
            }
        }

        public IAnchorMaxProofsETADTotal MaxLoadedAnchor
        {
            get
            {
                if (anchors.Count > 0 && maxProofsTotal == null)
                {
                    SetMaxProofs();
                }
                return maxProofsTotal;
            }
        }

        private void SetAnchorsIsSuccessful()
        {
            // Any failing anchor sets the flag false. The loop does not stop early, so every
            // anchor's IsSuccessful getter is evaluated.
            isSuccessful = true;
            for (int i = 0; i < anchors.Count; i++)
            {
                if (!anchors[i].Proof.IsSuccessful)
                {
                    isSuccessful = false;
                }
            }
        }
        private void SetMaxShearAnchor()
        {
            // The search is seeded from the first anchor, and the strict greater-than keeps the
            // earliest of equal values: maxima of 0.7, 0.9 and 0.9 select index 1.
            double maxBetaV = Math.Max((anchors[0].Proof as IAnchorProofETAD).ShearAnchorProof.Beta_V_c, (anchors[0].Proof as IAnchorProofETAD).ShearAnchorProof.Beta_V_cp);
            int maxIndex = 0;
            double anchorBetaV;
            for (int i = 1; i < anchors.Count; i++)
            {
                anchorBetaV = Math.Max((anchors[i].Proof as IAnchorProofETAD).ShearAnchorProof.Beta_V_c, (anchors[i].Proof as IAnchorProofETAD).ShearAnchorProof.Beta_V_cp);
                if (anchorBetaV > maxBetaV)
                {
                    maxBetaV = anchorBetaV;
                    maxIndex = i;
                }
            }
            maxShearAnchor = anchors[maxIndex];
        }
        private void SetMaxShearParallelToEdgeAnchor()
        {
            // The MinValue seed and the -1 index let anchors without an edge-parallel proof be
            // skipped, and they signal that none was found.
            double maxBetaV = double.MinValue;
            int maxIndex = -1;
            double anchorBetaV;
            for (int i = 0; i < anchors.Count; i++)
            {
                IShearAnchorProofETAD proof = (anchors[i].Proof as IAnchorProofETAD).ShearParallelToEdgeAnchorProof;
                if (proof != null)
                {
                    anchorBetaV = Math.Max(proof.Beta_V_c, proof.Beta_V_cp);
                    if (anchorBetaV > maxBetaV)
                    {
                        maxBetaV = anchorBetaV;
                        maxIndex = i;
                    }
                }
            }
            if(maxIndex > -1)
            {
                maxShearParallelToEdgeAnchor = anchors[maxIndex];
            }
            else
            {
                maxShearParallelToEdgeAnchor = null;
            }
        }
        private void SetMaxTensionAnchor()
        {
            // Takes the largest of Beta_N_c, Beta_N_cp and Beta_N_sc, so it includes the steel
            // value that Beta_N leaves out.
            double maxBetaV = Math.Max(Math.Max((anchors[0].Proof as IAnchorProofETAD).TensionAnchorProof.Beta_N_c, (anchors[0].Proof as IAnchorProofETAD).TensionAnchorProof.Beta_N_cp), (anchors[0].Proof as IAnchorProofETAD).TensionAnchorProof.Beta_N_sc);
            int maxIndex = 0;
            double anchorBetaN;
            for (int i = 1; i < anchors.Count; i++)
            {
                anchorBetaN = Math.Max(Math.Max((anchors[i].Proof as IAnchorProofETAD).TensionAnchorProof.Beta_N_c, (anchors[i].Proof as IAnchorProofETAD).TensionAnchorProof.Beta_N_cp), (anchors[i].Proof as IAnchorProofETAD).TensionAnchorProof.Beta_N_sc);
                if (anchorBetaN > maxBetaV)
                {
                    maxBetaV = anchorBetaN;
                    maxIndex = i;
                }
            }
            maxTensionAnchor = anchors[maxIndex];
        }

        private void SetMaxCombinedShearTensionAnchor()
        {
            // Each of the four interaction measures is compared on its own, and the single largest
            // value over all anchors decides. If every value is 0, for example because of the
            // product cut-offs, index 0 is kept and the first anchor is returned.
            double maxBeta = 0;
            int maxIndex = 0;
            for (int i = 0; i < anchors.Count; i++)
            {
                IAnchorProofETAD proof = anchors[i].Proof as IAnchorProofETAD;
                if (proof.BetaNc_BetaVc_Div_1dot2 > maxBeta)
                {
                    maxIndex = i;
                    maxBeta = proof.BetaNc_BetaVc_Div_1dot2;
                }
                if (proof.BetaNc_BetaVcp_Div_1dot2 > maxBeta)
                {
                    maxIndex = i;
                    maxBeta = proof.BetaNc_BetaVcp_Div_1dot2;
                }
                if (proof.BetaNc15_BetaVcp15 > maxBeta)
                {
                    maxIndex = i;
                    maxBeta = proof.BetaNc15_BetaVcp15;
                }
                if (proof.BetaNc15_BetaVc15 > maxBeta)
                {
                    maxIndex = i;
                    maxBeta = proof.BetaNc15_BetaVc15;
                }
            }
            maxCombinedShearTensionAnchor = anchors[maxIndex];
        }
    }
}
