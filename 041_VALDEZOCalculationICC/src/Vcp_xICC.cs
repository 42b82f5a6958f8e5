/*
 * Holds the inputs and results of a pry-out check in one direction as measurements and plain
 * factors, exposed through the IVcp_xICC, IProof and IAnchorProofMaxEffect interfaces. The
 * constructor creates one object per measurement property, while callers set the factors and
 * values. IsSuccessful judges only the utilisation Beta.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.ICC
{
    internal class Vcp_xICC : IVcp_xICC, IProof, IAnchorProofMaxEffect
    {
        #region Constructors
        /// <summary>
        /// dx, Vua_x, Nb, Ncb_x and Vcp_x have private setters, so the instances created here
        /// cannot be replaced from outside.
        /// </summary>
        public Vcp_xICC()
        {
            dx = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            Vua_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Nb = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Ncb_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Vcp_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Phi_x_Vcp_x = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            c_cr_N = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            s_cr_N = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        }
        #endregion

        #region IVcp_x Members

        public SellaVia.Measurement.Linear dx { get; private set; }

        public double Beta { get; set; }

        public SellaVia.Measurement.Pointload Nb { get; private set; }

        public double Psi_sN_x { get; set; }

        public double Psi_cN { get; set; }

        public double Psi_cpN { get; set; }

        public SellaVia.Measurement.Linear c_cr_N { get; set; }

        public SellaVia.Measurement.Linear s_cr_N { get; set; }

        public double Psi_edN_x { get; set; }

        public double Psi_coN_x { get; set; }

        public SellaVia.Measurement.Pointload Ncb_x { get; private set; }

        public double kcp { get; set; }

        public SellaVia.Measurement.Pointload Vcp_x { get; private set; }

        public double Phi_cN { get; set; }

        public SellaVia.Measurement.Pointload Phi_x_Vcp_x { get; set; }

        public SellaVia.Measurement.Pointload Vua_x { get; private set; }

        #endregion

        #region IProof Members

        /// <summary>
        /// Passes only when Beta is strictly below ProgramProperties.MaxStressUtilization; a Beta
        /// equal to the limit fails, and an unset Beta of 0 is compared as 0.
        /// </summary>
        public bool IsSuccessful {
            get { return Beta < ProgramProperties.MaxStressUtilization; }
        }

        #endregion
    }
}
