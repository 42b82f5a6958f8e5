/*
 * Gathers the separate EOTA anchor proofs for one location (tension, shear, shear parallel to the
 * edge, tension-shear interaction, and optional fire and fatigue) together with the location dx
 * and the design loads NaEd and VaEd, and reduces them to one pass/fail flag. The proof objects
 * are assigned through setters after construction. IsSuccessful dereferences the shear, tension
 * and Interaction proofs, so all three must be set before it is read.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class AnchorTempProofsEOTA : IAnchorTempProofsEOTA
    {
        private ITensionAnchorProofEOTA tensionProof;
        private IShearAnchorProofEOTA shearProof;
        private IShearAnchorProofEOTA shearParallelToEdgeAnchorProof;
        private IFireExposureAnchorProof fireExposureAnchorProof;
        private IFatigueLoadingAnchorProof fatigueLoadingAnchorProof;
        private IAnchorMaxProofsEOTA maxProofs;

        /// <summary>
        /// dx, NaEd and VaEd are created once and exposed without setters, so callers fill in their
        /// values in place rather than replacing the objects.
        /// </summary>
        private Linear _dx = Linear.Create();
        private Pointload _NaEd = Pointload.Create();
        private Pointload _VaEd = Pointload.Create();

        public AnchorTempProofsEOTA(IAnchorMaxProofsEOTA maxProofsEOTA)
        {
            maxProofs = maxProofsEOTA;
        }

        public Linear dx => _dx;

        public Pointload NaEd => _NaEd;

        public Pointload VaEd => _VaEd;

        public ITensionAnchorProofEOTA TensionAnchorProof { get => tensionProof; set => tensionProof = value; }
        public IShearAnchorProofEOTA ShearAnchorProof { get => shearProof; set => shearProof = value; }
        public IShearAnchorProofEOTA ShearParallelToEdgeAnchorProof { get => shearParallelToEdgeAnchorProof; set => shearParallelToEdgeAnchorProof = value; }
        public IAnchorProofEOTATensionShearInteraction Interaction { get; set; }
        public bool IsSuccessful
        {
            // The tension, shear and interaction proofs must all pass. The shear proof's
            // supplementary reinforcement, the fire proof and the fatigue proof count only when
            // present, and null means they were not checked. ShearParallelToEdgeAnchorProof does
            // not enter this result.
            get
            {
                if (this.shearProof.IsSuccessful &&
                    this.tensionProof.IsSuccessful &&
                    this.Interaction.IsSuccessful)
                {
                    if ((this.shearProof.SupplementaryReinforcement == null ||
                        this.shearProof.SupplementaryReinforcement.IsSuccessful))
                    {
                        if ((this.fireExposureAnchorProof == null ||
                            this.fireExposureAnchorProof.IsSuccessful))
                        {
                            if ((this.fatigueLoadingAnchorProof == null ||
                                this.fatigueLoadingAnchorProof.IsSuccessful))
                                return true;
                        }
                    }
                }

                return false;
            }
        }

        public IFireExposureAnchorProof FireExposureAnchorProof { get => fireExposureAnchorProof; set => fireExposureAnchorProof = value; }
        public IFatigueLoadingAnchorProof FatigueLoadingAnchorProof { get => fatigueLoadingAnchorProof; set => fatigueLoadingAnchorProof = value; }
    }
}
