/*
 * Holds the inputs and results of one concrete shear check as measurement objects and plain double
 * factors that other code fills in. The class computes nothing itself except the pass flag, which
 * is derived from Beta alone.
 */
using SellaVia.Common;
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class Vc90_xEOTA : IVc90_xEOTA
    {
        /// <summary>
        /// Creates the measurement objects for the properties without an initializer, so together
        /// with the initialized ones every measurement property holds an instance from the start
        /// instead of null.
        /// </summary>
        public Vc90_xEOTA()
        {
            dx = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            VaEd_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            A0cv90 = MeasurementBase<Surface, MeasurementUnit<Surface>>.Create();
            Acv90 = MeasurementBase<Surface, MeasurementUnit<Surface>>.Create();
            this.c1_red = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            this.V0Rkc_x90 = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            this.VRkc_x90 = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            this.VRdc_x90 = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            this.V0Rkc_x90_eq = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
        }

        public Linear c1 { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public Linear c21 { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public Linear c22 { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public Linear dx { get; private set; }
        public Linear da { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public Linear h { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public Linear lf { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();

        public Distributedload fck_cyl { get; } = MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>.Create();
        public double Beta { get; set; }
        public Pointload VaEd_x { get; private set; }
        public Surface Acv90 { get; }
        public Surface A0cv90 { get; }
        public Linear c1_red { get; }
        public Pointload V0Rkc_x90 { get; }
        public Pointload VRkc_x90 { get; }
        public Pointload VRdc_x90 { get; }
        public double Psi_sv90 { get; set; }
        public double Psi_AV { get; set; }
        public double Psi_hV90 { get; set; }
        public double Psi_ecV { get; set; }
        public double k9 { get; set; }
        public double GammaM_c { get; set; }
        public double Alfa_xx { get; set; }
        public double Beta_xx { get; set; }
        public double Psi_reV { get; set; }
        /// <summary>
        /// Fixed at 1 and not settable, unlike the other double factors, which stay 0 until
        /// assigned.
        /// </summary>
        public double Alpha_eq => 1;
        public double Alpha_gap { get; set; }
        public Pointload V0Rkc_x90_eq { get; }
        /// <summary>
        /// Passes only while Beta stays strictly below the program's maximum stress utilization; a
        /// Beta equal to that limit fails.
        /// </summary>
        public bool IsSuccessful => Beta < ProgramProperties.MaxStressUtilization;
    }
}
