/*
 * Checks an anchor under fire exposure. It copies the tension and shear loads into its own
 * Pointloads and looks up both fire resistances from the ETA value kernel by rail profile and fire
 * class. Each load is compared with its resistance alone and in a squared-sum interaction. The
 * proof passes only when all three utilizations stay strictly below
 * ProgramProperties.MaxStressUtilization.
 */
using System;

using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation
{
    internal class FireExposureAnchorProof : IFireExposureAnchorProof
    {
        Pointload _Nad;
        Pointload _Vad;
        Pointload _NRd_fi_a;
        Pointload _VRd_fi_a;
        Linear _dx;

        public FireExposureAnchorProof(IValueService valueService, 
                                       IPosition position, 
                                       IRail rail, 
                                       Pointload nd, Pointload vd)
        {
            _Nad = Pointload.Create();
            _Vad = Pointload.Create();
            _NRd_fi_a = Pointload.Create();
            _VRd_fi_a = Pointload.Create();
            _dx = Linear.Create();

            _Nad.ValueSI = nd.ValueSI;
            _Vad.ValueSI = vd.ValueSI;

            string id = String.Empty;
            // Only R60 and R90 set an id. Any other AdditionalLoadProof value leaves String.Empty,
            // which is passed to the kernel as it is.
            switch (position.Loads.AdditionalLoadProof)
            {
                case EAdditionalLoadProof.FireExposureR60:
                    id = "R60";
                    break;
                case EAdditionalLoadProof.FireExposureR90:
                    id = "R90";
                    break;
            }

            IValueKernelETA kernel = valueService.GetKernel<IValueKernelETA>();
            _NRd_fi_a.Value(Pointload.N, kernel.getNRd_fi_a(rail.Profile.Name, id));
            _VRd_fi_a.Value(Pointload.N, kernel.getVRd_fi_a(rail.Profile.Name, id));
        }

        public bool IsSuccessful => 
            BetaNRd_fi_a < ProgramProperties.MaxStressUtilization && 
            BetaVRd_fi_a < ProgramProperties.MaxStressUtilization && 
            BetaNdfia2_BetaVdfia2 < ProgramProperties.MaxStressUtilization;

        public double BetaNRd_fi_a => Math.Abs(_Nad.ValueSI) / NRd_fi_a.ValueSI;

        /// <summary>
        /// Example: utilizations 0.6 and 0.5 give 0.36 + 0.25 = 0.61. Both ratios use absolute
        /// loads, so the sign of a load has no effect.
        /// </summary>
        public double BetaNdfia2_BetaVdfia2 => Math.Pow(BetaNRd_fi_a, 2) + Math.Pow(BetaVRd_fi_a, 2);

        public double BetaVRd_fi_a => Math.Abs(_Vad.ValueSI) / VRd_fi_a.ValueSI;

        public Pointload NRd_fi_a => _NRd_fi_a;

        public Pointload Nad => _Nad;

        public Pointload VRd_fi_a => _VRd_fi_a;

        public Pointload Vad => _Vad;

        public Linear dx => _dx;
    }
}
