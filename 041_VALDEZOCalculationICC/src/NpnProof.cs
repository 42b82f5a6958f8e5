using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	internal class NpnProof : INpnICC
	{
		/// <summary>Initializes a new instance of the NpnProof class.</summary>
		public NpnProof(bool isSeismicDesign)
		{
            Nua = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Npn = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            Np = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
            fc = MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>.Create();
            Abrg = MeasurementBase<Surface, MeasurementUnit<Surface>>.Create();
            // Seismic design reduces the design pullout strength to 75 %.
            mod_seis = isSeismicDesign ? 0.75 : 1;
        }

		/// <summary>Gets the single beta.</summary>
		public double Beta { get { return Nua / Phi_x_Npn; } }

		/// <summary>Gets the nominal pull out strength.</summary>
		public Pointload Npn { get; private set; }

		/// <summary>Gets the characteristic pull out force.</summary>
		public Pointload Np { get; internal set; }
        
        /// <summary>Gets the N sd in N.</summary>
		public Pointload Nua { get; private set; }

		/// <summary>Gets the strength reduction factor phi.</summary>
		public double Phi_pn { get; internal set; }

		/// <summary>Gets the bearing surface</summary>
		public Surface Abrg { get; internal set; }

		/// <summary>Gets the k-factor.</summary>
		public double Psi_cp { get; internal set; }

        /// <summary>Gets the design pull out strength.</summary>
        public Pointload Phi_x_Npn {get { return mod_seis * Phi_pn * Npn; } }

		/// <summary>Gets the concrete compressive strength.</summary>
		public Distributedload fc { get; private set; }

        public double mod_seis { get; private set; }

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
