/*
 * Checks one tension capacity. Beta is the applied Nua over Nsb, reduced by Phi_Nc and by a
 * seismic factor fixed at construction. The check passes while Beta stays below the program limit.
 */
using SellaVia.Measurement;
using System;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	class NsbProof : INsbICC
	{
		public Linear s_cr_Nb { get; } = Linear.Create();

		public Linear c_cr_Nb { get; } = Linear.Create();

		public NsbProof(bool isSeismicDesign)
		{
			Nua = Pointload.Create();
			Nsb = Pointload.Create();
			N0sb = Pointload.Create();
			// This factor is fixed for the object's life. With Phi_Nc 0.7, seismic design gives
			// 0.525 × Nsb; otherwise it gives 0.7 × Nsb.
			mod_seis = isSeismicDesign ? 0.75 : 1;
		}
		public double Beta
		{
			get
			{
				// An applied load below 1e-3 in SI units counts as zero, so Beta is 0 and no
				// division takes place.
				if (Math.Abs(Nua.ValueSI) < 1e-3)
				{
					return 0;
				}
				else
				{
					return Nua / Phi_x_Nsb;
				}
			}
		}

		public Pointload Nua { get; private set; }
		public double Phi_Nc { get; internal set; }
		public Pointload Phi_x_Nsb => mod_seis * Phi_Nc * Nsb;
		public Pointload Nsb { get; private set; }
		public Pointload N0sb { get; private set; }
		public double Psi_c_Nb { get; internal set; }
		public double Psi_h_Nb { get; internal set; }
		public double Psi_co_Nb { get; internal set; }
		public double Psi_s_Nb { get; internal set; }
		public double Psi_g_Nb { get; internal set; }
		public double mod_seis { get; private set; }

		public bool IsSuccessful
		{
			get
			{
				return Beta < ProgramProperties.MaxStressUtilization;
			}
		}

	}
}
