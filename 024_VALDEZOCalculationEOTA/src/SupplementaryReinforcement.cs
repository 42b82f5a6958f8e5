/*
 * Abstract base for supplementary reinforcement checks. It holds the shared location dx, the
 * design loads, the values a and ds, and a link to the shear proof it belongs to. Subclasses
 * supply Beta and IsSuccessful. The measurement objects are created once and filled in place by
 * the calculation.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal abstract class SupplementaryReinforcement : ISupplementaryReinforcement
    {
        public Pointload VaEd_x { get; } = Pointload.Create();

        private Linear _a = Linear.Create();
        private Linear _ds = Linear.Create();
        private Linear _dx = Linear.Create();
        private Pointload _NaEd = Pointload.Create();
        private Pointload _VaEd = Pointload.Create();

        public Pointload NaEd => _NaEd;

        public Pointload VaEd => _VaEd;

        public Linear a => _a;

        public Linear ds => _ds;

        public Linear dx => _dx;
        /// <summary>
        /// Tangential and normal shear are taken together at dx, so both locations are this proof.
        /// </summary>
        public IAnchorProofMaxEffect LocationParallelTan => this;
        public IAnchorProofMaxEffect LocationParallelNorm => this;

        /// <summary>
        /// Assigned from outside after construction; the base class itself never reads it.
        /// </summary>
        public IShearAnchorProofEOTA ShearAnchorProof { get; set; }
        public abstract double Beta { get; }
        public abstract bool IsSuccessful { get; }

    }
}
