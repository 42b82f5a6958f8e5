/*
 * Compares the applied load Nua with the capacity Nsc reduced by Phi_Nsc, giving their ratio as
 * Beta.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	class NscProof : INscICC
	{
		public NscProof()
		{
			Nua = Pointload.Create();
			Nsc = Pointload.Create();
		}

		public double Beta => Nua / Phi_x_Nsc;

		public Pointload Nsc { get; private set; }

		public Pointload Nua { get; private set; }

		public double Phi_Nsc { get; internal set; }
		public Pointload Phi_x_Nsc => Phi_Nsc * Nsc;

		/// <summary>
		/// Passes only when Beta is strictly under the limit.
		/// </summary>
		public bool IsSuccessful =>
			Beta < ProgramProperties.MaxStressUtilization;
	}
}
