/*
 * Holds the proofs of one design load for every offered bolt diameter, in the order given, and
 * tracks which proof is selected. The constructor selects the first passing proof. The total later
 * re-points the selection by diameter through SetSelectedProofPerDiameter.
 */
using System;
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Validation;

namespace VALDEZO.Calculation
{
	internal class FatigueLoadingRailProofsPerLoad : IFatigueLoadingRailProofsPerLoad
	{
		private IFatigueLoadingRailProof selectedProof;
		private Linear _x;
		private IList<IFatigueLoadingRailProof> proofs;

		public FatigueLoadingRailProofsPerLoad(IValueService valueService, IPosition position, IDesignLoad load, IRail rail, IEnumerable<Linear> boltsDiameter)
		{
			_x = Linear.Create();
			proofs = new List<IFatigueLoadingRailProof>();
			selectedProof = null;
			_x[Linear.mm] = load.x[Linear.mm];
			// The load range ΔN is read from the characteristic form of the load and passed in kN
			// to each proof.
			ICharacteristicLoad characteristicLoad = load as ICharacteristicLoad;
			foreach (Linear db in boltsDiameter)
			{
				FatigueLoadingRailProof proof = new FatigueLoadingRailProof(valueService, position, rail, db, Pointload.Create(characteristicLoad.Delta_N[Pointload.kN], Pointload.kN), _x);
				proofs.Add(proof);
				// Only the first passing diameter in enumeration order becomes the selection;
				// later passing diameters do not replace it.
				if (selectedProof == null && proof.IsSuccessful)
				{
					selectedProof = proof;
				}
			}
		}
		public IList<IFatigueLoadingRailProof> Proofs
		{
			get
			{
				return proofs;
			}
		}
		public IFatigueLoadingRailProof SelectedProof
		{
			get
			{
				return selectedProof;
			}
		}
		public Linear x
		{
			get
			{
				return _x;
			}
		}
		public bool IsSuccessful
		{
			get
			{
				// False when no diameter matched or when no diameter passed.
				return selectedProof != null && selectedProof.IsSuccessful;
			}
		}
		public IFatigueLoadingRailProof GetProofPerDiameter(Linear diameter)
		{
			IFatigueLoadingRailProof result = null;
			if (proofs != null && diameter != null)
			{
				for (int i = 0; i < proofs.Count; i++)
				{
					// Diameters match when they differ by less than 0.0001 mm. The first match
					// wins, and a null diameter or no match gives null.
					if (System.Math.Abs(proofs[i].BoltDiameter[Linear.mm] - diameter[Linear.mm]) < 0.0001)
					{
						result = proofs[i];
						break;
					}
				}
			}
			return result;
		}
		public void SetSelectedProofPerDiameter(Linear diameter)
		{
			// A diameter without a proof clears the selection, which makes IsSuccessful false.
			selectedProof = this.GetProofPerDiameter(diameter);
		}
	}
}
