using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	internal class VscProof : IVscICC
	{
		private double beta = -1;

		/// <summary>Initializes a new instance of the VscProof class.</summary>
		public VscProof()
		{
            Vua = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Vsc = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Vsc_red = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Nsc = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Lambda_Vsc = 1d;
        }

		/// <summary>Gets the single beta.</summary>
		public double Beta
		{
			get
			{
				// An explicit nonnegative beta overrides Beta_Vsc; the field starts at -1, which
				// means not set.
				if (beta >= 0) return beta;
				return Beta_Vsc;
			}

            set { this.beta = value; }
		}

		/// <summary>Gets the beta</summary>
		public double Beta_Vsc
		{
            // Lambda_Vsc is always 1 here, so it does not change the ratio.
            get { return Vua / (Phi_Vsc * Vsc * Lambda_Vsc); }
		}

		/// <summary>Gets the beta</summary>
		public double Beta_Vsc_red
		{
            // The reduced-strength beta is computed separately, so Beta does not use it unless it
            // is assigned explicitly.
            get { return Vua / (Phi_Vsc * Vsc_red * Lambda_Vsc); }
		}

		/// <summary>Gets the Lambda_Vsc</summary>
		public double Lambda_Vsc { get; private set; }

		/// <summary>Gets the N_Sc</summary>
		public Pointload Nsc { get; private set; }
        
		/// <summary>Gets the phi_Vsc</summary>
		public double Phi_Vsc { get; internal set; }

		/// <summary>Gets the V_Sc</summary>
		public Pointload Vsc { get; private set; }

		/// <summary>Gets the V_Sc_red</summary>
		public Pointload Vsc_red { get; private set; }

		/// <summary>Gets the V_ua</summary>
		public Pointload Vua { get; private set; }

        /// <summary>Gets the safety factor regarding steel failure</summary>
        public Pointload Phi_x_Vsc { get { return Phi_Vsc * Vsc; } }

        /// <summary>
        /// Unlike the beta properties, the design values omit Lambda_Vsc.
        /// </summary>
        public Pointload Phi_x_Vsc_red { get { return Phi_Vsc * Vsc_red; } }

		/// <summary>Gets the safety factor regarding steel failure</summary>
		public Pointload Phi_x_Nsc { get { return Phi_Vsc * Nsc; } }
		
        /// <summary>Gets a value indicating whether this instance is successful.</summary>
		public bool IsSuccessful
		{
			get
			{
				return Beta < ProgramProperties.MaxStressUtilization;
			}
		}
	}
}
