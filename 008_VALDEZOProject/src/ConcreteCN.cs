/*
 * Concrete with a partial factor gammaMc of 1.4 that, after the base values are computed, sets a
 * fixed Fbd in N/mm² for each strength class name from C15 to C80.
 */
using System;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
	class ConcreteCN : Concrete
	{
		public ConcreteCN(string name, double emodul, double fckCyl, double fckCube)
			: base(name, emodul, fckCyl, fckCube) {
			this.gammaMc = 1.4;
		}

		protected override void SetValues() {
			// The base runs first so these Fbd assignments come after it. The name is trimmed and
			// matched exactly, and any other name keeps whatever Fbd the base left.
			base.SetValues();

			switch (Name.Trim()) {
				case "C15":
					Fbd[Distributedload.N_mm2] = 1.62476;
					break;
				case "C20":
					Fbd[Distributedload.N_mm2] = 1.96657;
					break;
				case "C25":
					Fbd[Distributedload.N_mm2] = 2.26954;
					break;
				case "C30":
					Fbd[Distributedload.N_mm2] = 2.55873;
					break;
				case "C35":
					Fbd[Distributedload.N_mm2] = 2.81176;
					break;
				case "C40":
					Fbd[Distributedload.N_mm2] = 3.05437;
					break;
				case "C45":
					Fbd[Distributedload.N_mm2] = 3.20583;
					break;
				case "C50":
					Fbd[Distributedload.N_mm2] = 3.37161;
					break;
				case "C55":
					Fbd[Distributedload.N_mm2] = 3.49339;
					break;
				case "C60":
					Fbd[Distributedload.N_mm2] = 3.63441;
					break;
				case "C65":
					Fbd[Distributedload.N_mm2] = 3.73198;
					break;
				case "C70":
					Fbd[Distributedload.N_mm2] = 3.81848;
					break;
				case "C75":
					Fbd[Distributedload.N_mm2] = 3.89475;
					break;
				case "C80":
					Fbd[Distributedload.N_mm2] = 3.96149;
					break;
				default:
					break;
			}
		}
	}
}
