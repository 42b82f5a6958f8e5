using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	internal class VsaProof : IVsaICC
	{
		private double beta = -1;

		/// <summary>Initializes a new instance of the VsaProof class.</summary>
		public VsaProof()
		{
            Vua = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Vsa = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Vsa_red = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Nsa = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Lambda_Vsa = 1d;
        }

		/// <summary>Gets the single beta.</summary>
		public double Beta
		{
			get
			{
				// An explicit nonnegative beta overrides Beta_Vsa; the field starts at -1, which
				// means not set.
				if (beta >= 0) return beta;
				return Beta_Vsa;
			}
			set { beta = value; }
		}

		/// <summary>Gets the beta</summary>
		public double Beta_Vsa
		{
            // Example: Vua = 7000 N, Phi_Vsa = 0.65 and Vsa = 14000 N give 7000 / 9100, about
            // 0.77.
            get { return  Vua /  (Phi_Vsa * Vsa * Lambda_Vsa); }
		}

		/// <summary>Gets the beta</summary>
		public double Beta_Vsa_red
		{
			// Used only if assigned to Beta; the default Beta uses the unreduced Vsa.
			get { return Vua / (Phi_Vsa * Vsa_red * Lambda_Vsa); }
		}

		/// <summary>Gets the Lambda_Vsa</summary>
		public double Lambda_Vsa { get; private set; }

		/// <summary>Gets the N_sa</summary>
		public Pointload Nsa { get; private set; }
             
		/// <summary>Gets the phi_Vsa</summary>
		public double Phi_Vsa { get; internal set; }

		/// <summary>Gets the V_sa</summary>
		public Pointload Vsa { get; private set; }

		/// <summary>Gets the V_sa_red</summary>
		public Pointload Vsa_red { get; private set; }

		/// <summary>Gets the V_ua</summary>
		public Pointload Vua { get; private set; }

        /// <summary>Gets the safety factor regarding steel failure</summary>
        public Pointload Phi_x_Vsa { get { return Phi_Vsa * Vsa; } }

		/// <summary>Gets the safety factor regarding steel failure</summary>
		public Pointload Phi_x_Vsa_red { get { return Phi_Vsa * Vsa_red; } }

		/// <summary>Gets the safety factor regarding steel failure</summary>
		public Pointload Phi_x_Nsa { get { return Phi_Vsa * Nsa; } }
		
        /// <summary>Gets a value indicating whether this instance is successful.</summary>
		public bool IsSuccessful
		{
			get
			{
				// The pass check is strict, so a utilization equal to the limit counts as failing.
				return Beta < ProgramProperties.MaxStressUtilization;
			}
		}
	}
}
