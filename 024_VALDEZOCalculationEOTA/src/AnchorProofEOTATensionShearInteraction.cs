/*
 * Combines two tension–shear interaction checks for one anchor into a single verdict: one against
 * the concrete failure modes and one against the anchor rail. The constructor always builds the
 * concrete check. It picks the rail check variant from the design code. Both checks read the same
 * tension proof, shear proof, shear-parallel-to-edge proof and longitudinal (max) proofs. The
 * reported utilization is the larger of the two. Success needs both to pass.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation.EOTA
{
    internal class AnchorProofEOTATensionShearInteraction : IAnchorProofEOTATensionShearInteraction
    {
        public AnchorProofEOTATensionShearInteraction(bool isRotationallySoft, ITensionAnchorProofEOTA tensionAnchorProof,
                                                    IShearAnchorProofEOTA shearAnchorProof,
                                                    IShearAnchorProofEOTA shearParallelToEdgeAnchorProof,
                                                    IAnchorMaxProofsEOTA maxProofs, EDesignCode designCode, bool isSeismicDesign)
        {
            dx = tensionAnchorProof.dx;
            Concrete = new AnchorProofEOTA_Interaction_Concrete(isRotationallySoft, tensionAnchorProof,
                shearAnchorProof, shearParallelToEdgeAnchorProof, maxProofs, isSeismicDesign);

            // Only EOTAAUS gets the subclass, and that subclass ignores isSeismicDesign because it
            // always hands false to its base. Every other design code uses the base rail check
            // with the real seismic flag.
            AnchorRail = designCode == EDesignCode.EOTAAUS
                ? (IAnchorProofEOTA_Interaction_AnchorRail)new AnchorProofEOTA_Interaction_AnchorRailEOTAAUS(isRotationallySoft,
                    tensionAnchorProof, shearAnchorProof, shearParallelToEdgeAnchorProof, maxProofs)
                : new AnchorProofEOTA_Interaction_AnchorRailEOTA(isRotationallySoft, tensionAnchorProof, shearAnchorProof, shearParallelToEdgeAnchorProof,
                    maxProofs, isSeismicDesign);
        }

        /// <summary>
        /// The governing check decides the result: for example concrete 0.7 and rail 0.9 give 0.9.
        /// </summary>
        public double Beta => Math.Max(Concrete.Beta, AnchorRail.Beta);
        public IAnchorProofEOTA_Interaction_Concrete Concrete { get; }

        public IAnchorProofEOTA_Interaction_AnchorRail AnchorRail { get; }

        /// <summary>
        /// Both parts must pass on their own; a low combined Beta cannot make up for a failed part.
        /// </summary>
        public bool IsSuccessful => Concrete.IsSuccessful && AnchorRail.IsSuccessful;

        /// <summary>
        /// Set once from the tension proof, so it matches the dx that both parts read from that
        /// same proof.
        /// </summary>
        public Linear dx { get; }
    }
}
