/*
 * Fatigue check for one anchor position. It copies the design load range, looks up the design
 * resistance range for the rail profile from the EOTA value kernel, and compares their ratio with
 * the program's utilization limit.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation.EOTA
{
    internal class FatigueLoadingAnchorProof : IFatigueLoadingAnchorProof
    {
        private Pointload _deltaNad = Pointload.Create();
        private Pointload _deltaNRd_a = Pointload.Create();
        private Linear _dx = Linear.Create();

        public FatigueLoadingAnchorProof(
            IValueService valueService,
            IPosition position,
            IRail rail,
            Pointload deltaN,
            double dx)
        {
            // Only the SI number is copied into this proof's own object, so later changes to
            // deltaN do not reach it.
            this._deltaNad.ValueSI = deltaN.ValueSI;
            this._dx.Value(Linear.mm, dx);

            // Any material other than A4 and HCR counts as R560 for the lookup. The material comes
            // from position.Rail, while the profile name comes from the rail argument.
            bool isR560 = position.Rail.Material != ERailMaterial.A4 &&
                          position.Rail.Material != ERailMaterial.HCR;

            _deltaNRd_a.Value(Pointload.N, valueService.GetKernel<Contracts.ValueKernels.IValueKernelEOTA>().getDeltaNRd_a(rail.Profile.Name, isR560));
        }
        public bool IsSuccessful => BetaDeltaNRd_a < ProgramProperties.MaxStressUtilization;

        public Linear dx => _dx;
        /// <summary>
        /// The load is taken by magnitude, so -3000 N against 6000 N gives 0.5. A zero resistance
        /// yields infinity or NaN, and either one fails IsSuccessful.
        /// </summary>
        public double BetaDeltaNRd_a => Math.Abs(this._deltaNad.ValueSI) / this._deltaNRd_a.ValueSI;

        public Pointload DeltaNad => _deltaNad;
        public Pointload DeltaNRd_a => _deltaNRd_a;
    }
}
