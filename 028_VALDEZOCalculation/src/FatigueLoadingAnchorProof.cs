/*
 * Checks an anchor under fatigue loading by dividing the absolute load range by a design
 * resistance. That resistance is looked up from the ETA value kernel by rail profile name and weld
 * flag. The constructor copies the inputs into its own Pointload and Linear objects.
 */
using System;

using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation
{
    internal class FatigueLoadingAnchorProof : IFatigueLoadingAnchorProof
    {
        Pointload _deltaNad;
        Pointload _deltaNRd_a;
        Linear _dx;

        public FatigueLoadingAnchorProof(IValueService valueService, 
                                         IPosition position, 
                                         IRail rail, 
                                         Pointload deltaN,
                                         double dx)
        {
            this._deltaNad = Pointload.Create();
            _deltaNRd_a = Pointload.Create();
            _dx = Linear.Create();

            _deltaNad.ValueSI = deltaN.ValueSI;
            _dx.Value(Linear.mm, dx);

            // Every rail material other than A2 and fv counts as a welded anchor bar. The material
            // is read from position.Rail, and the profile name from the rail argument.
            var isWeldedAnchorBar = position.Rail.Material != ERailMaterial.A2 && position.Rail.Material != ERailMaterial.fv;
            _deltaNRd_a.Value(Pointload.N, valueService.GetKernel<IValueKernelETA>().getDeltaNRd_a(rail.Profile.Name, isWeldedAnchorBar));
        }

        public bool IsSuccessful => BetaDeltaNRd_a < ProgramProperties.MaxStressUtilization;

        public Linear dx => _dx;

        public double BetaDeltaNRd_a => Math.Abs(_deltaNad.ValueSI) / _deltaNRd_a.ValueSI;

        public Pointload DeltaNad => _deltaNad;

        public Pointload DeltaNRd_a => _deltaNRd_a;
    }
}
