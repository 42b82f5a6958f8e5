using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	internal class NcbProof : INcbICC
	{
		/// <summary>Initializes a new instance of the NcbProof class.</summary>
		public NcbProof(bool isSeismicDesign)
		{
            Nb = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create(); ;
            Nua = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Ncb = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            C_cr_N = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            S_cr_N = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            Psi_cN = 1d;
            Psi_coN = 1d;
            Psi_cpN = 1d;
            Psi_edN = 1d;
            Psi_sN = 1d;
            // Seismic design reduces the design strength to 75 %, which raises Beta by a factor of
            // 1/0.75.
            mod_seis = isSeismicDesign ? 0.75 : 1;
        }

        /// <summary>Gets the proof ratio beta (C)</summary>
		public double Beta { get { return Nua / Phi_x_Ncb; } }

        /// <summary>Gets the basic concrete breakout strength N_b in N.</summary>
		public Pointload Nb { get; private set; }

        /// <summary>Gets the action N_cb of the failure load in N.</summary>
		public Pointload Ncb { get; private set; }

        /// <summary>Gets the safety factor Phi_N,</summary>
		public double Phi_Ncb { get; internal set; }

        /// <summary>Gets the design value of the concrete breakout strength in N.</summary>
		public Pointload Phi_x_Ncb { get {return mod_seis * Phi_Ncb * Ncb; } }

        /// <summary>Gets the anchor load N_sd in N</summary>
		public Pointload Nua { get; private set; }

        /// <summary>Gets the factor for cracked concrete psi_c,N.</summary>
		public double Psi_cN { get; internal set; }

        /// <summary>Gets the factor of influencing the characteristic values for the expansion coefficient and the drilling profile psi_co,N.</summary>
		public double Psi_coN { get; internal set; }

        /// <summary>Gets the factor of influencing the characteristic values for the crack formation psi_cp,N.</summary>
		public double Psi_cpN { get; internal set; }

        /// <summary>Gets the factor of influencing the edge distances psi_ed,N.</summary>
		public double Psi_edN { get; internal set; }

        /// <summary>Gets the factor of single-anchor behavior psi_s,N.</summary>
		public double Psi_sN { get; internal set; }

        /// <summary>Gets the critical edge distance c_cr,N.</summary>
		public Linear C_cr_N { get; internal set; }

        /// <summary>Gets the critical spacing s_cr,N.</summary>
		public Linear S_cr_N { get; internal set; }

        public double mod_seis { get; private set; }

        /// <summary>Gets a value indicating whether this instance is successful.</summary>
		public bool IsSuccessful
		{
			get
			{
				// Passes only strictly below the maximum utilization, so equal to the limit counts
				// as failing.
				return Beta < ProgramProperties.MaxStressUtilization;
			}
		}
    }
}
