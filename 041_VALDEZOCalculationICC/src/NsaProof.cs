/*
 * Holds one load check: Beta is the applied Nua divided by Nsa scaled by the factor Phi_Nsa.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	class NsaProof : INsaICC
	{
		public NsaProof()
		{
			Nua = Pointload.Create();
			Nsa = Pointload.Create();
		}

		public double Beta => Nua / Phi_x_Nsa;

		public Pointload Nsa { get; private set; }
		public Pointload Nua { get; private set; }
		public double Phi_Nsa { get; internal set; }
		public Pointload Phi_x_Nsa => Phi_Nsa * Nsa;
		/// <summary>
		/// A Beta exactly equal to the limit fails.
		/// </summary>
		public bool IsSuccessful => Beta < ProgramProperties.MaxStressUtilization;
	}
}
