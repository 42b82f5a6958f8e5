using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	class TensionAnchorProof : ITensionAnchorProofICC
	{
		Pointload nua = Pointload.Create();
		/// <summary>
		/// The seismic flag reaches the Ncb, Npn, Nsb and Nsb90 checks; Nsa and Nsc ignore it.
		/// </summary>
		public TensionAnchorProof(bool isSeismicDesign)
		{
			Nsa = new NsaProof();
			Nsc = new NscProof();
			Ncb = new NcbProof(isSeismicDesign);
			Npn = new NpnProof(isSeismicDesign);
			Nsb = new NsbProof(isSeismicDesign);
			Nsb90 = new NsbProof90(isSeismicDesign);
			dx = Linear.Create();
		}
		public INscICC Nsc { get; private set; }

		public INsaICC Nsa { get; private set; }

		public INcbICC Ncb { get; internal set; }

		public INpnICC Npn { get; internal set; }
		public INsbICC Nsb { get; set; }

		public INsb90ICC Nsb90 { get; set; }

		public Pointload Na_ua => nua;

		/// <summary>
		/// The overall outcome succeeds only when the Nsc, Nsa, Ncb, Npn, Nsb and Nsb90 checks all
		/// succeed; a check that is not present (null) is left out.
		/// </summary>
		public bool IsSuccessful => Nsc.IsSuccessful && Nsa.IsSuccessful && (Ncb == null || Ncb.IsSuccessful) && (Npn == null || Npn.IsSuccessful) && (Nsb == null || Nsb.IsSuccessful) && (Nsb90 == null || Nsb90.IsSuccessful);

		public Linear dx { get; private set; }
	}
}
