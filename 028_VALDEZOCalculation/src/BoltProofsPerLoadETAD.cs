/*
 * Runs one ETAD bolt proof for each candidate bolt against a single design load, then picks one
 * proof as the selected result. The constructor builds every proof eagerly and in list order. Each
 * proof gets the absolute values of the load's three forces and the shared position in
 * millimetres. The initial selection is the successful proof with the smallest diameter. Callers
 * can later read all proofs, or replace the selection by looking up a bolt.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation
{
	internal class BoltProofsPerLoadETAD : IBoltProofsPerLoadETAD
	{
		/// <summary>
		/// The same Linear instance is passed to every proof and returned by x.
		/// </summary>
		private Linear _x = Linear.Create();
		private IList<IBoltProofETAD> boltProofs = new List<IBoltProofETAD>();
		private IBoltProofETAD selectedBoltProof = null;

		public BoltProofsPerLoadETAD(IApplicationService applicationService, IPosition position, IDesignLoad load, IList<IBolt> boltList, ICalculationModel model)
		{
			_x.Value(Linear.mm, load.x[Linear.mm]);

			for (int i = 0; i < boltList.Count; i++)
			{
				//Note: There is a bottleneck in the constructor because the thread for calculating the boltproof is too short. For the moment we need this singlethreded solution to avoid the wrong calculations!!!
				BoltProofETAD boltProof = new BoltProofETAD(applicationService, position, boltList[i], Pointload.Create(Math.Abs(load.Nd[Pointload.kN]), Pointload.kN), Pointload.Create(Math.Abs(load.Nxd[Pointload.kN]), Pointload.kN), Pointload.Create(Math.Abs(load.Vd[Pointload.kN]), Pointload.kN), _x, model);
				boltProofs.Add(boltProof);

				// A strict greater-than keeps the earlier proof on equal diameters: with
				// successful diameters 16, 12, 12, the first 12 is kept. Failing proofs never
				// become selected, so if all fail the selection stays null.
				if (selectedBoltProof == null || selectedBoltProof.Bolt.Geometry.Diameter.ValueSI > boltProof.Bolt.Geometry.Diameter.ValueSI)
				{
					if (boltProof.IsSuccessful)
					{
						selectedBoltProof = boltProof;
					}
				}
			}
		}

		public bool IsSuccessful
		{
			get
			{
				// After SetSelectedBoltProof the selection may be null or a failing proof, so
				// success is checked again here.
				return (selectedBoltProof != null && selectedBoltProof.IsSuccessful);
			}
		}

		public IList<IBoltProofETAD> BoltProofs
		{
			get
			{
				return boltProofs;
			}
		}

		public IBoltProofETAD SelectedBoltProof
		{
			get
			{
				return selectedBoltProof;
			}
		}

		public Linear x
		{
			get
			{
				return _x;
			}
		}

		[Obsolete("Diese Funktion wird komplett durch \"GetBoltProof\" ersetzt!")]
		public IBoltProofETAD GetBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass)
		{
			IBoltProofETAD resultBoltProof = null;

			if (boltProofs != null && diameter != null)
			{
				// Diameters are compared in mm within 0.0001; the first match in list order wins,
				// or null if none.
				resultBoltProof = boltProofs.Where(n => n.Bolt.Values.StrengthClass == strengthClass).Where(m => Math.Abs(m.Bolt.Geometry.Diameter.Value(Linear.mm) - diameter.Value(Linear.mm)) < 0.0001).FirstOrDefault();
			}

			return resultBoltProof;
		}

		[Obsolete("Diese Funktion wird komplett durch \"SetSelectedBoltProof\" ersetzt!")]
		public void SetSelectedBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass)
		{
			selectedBoltProof = GetBoltProofPerDiameter(diameter, strengthClass);
		}

		public IBoltProofETAD GetBoltProof(IBolt bolt)
		{
			IBoltProofETAD resultBoltProof = null;

			if (boltProofs != null && bolt != null)
			{
				// The extra Name check tells apart bolts that share a strength class and diameter.
				resultBoltProof = boltProofs.Where(n => n.Bolt.Values.StrengthClass == bolt.Values.StrengthClass).Where(m => Math.Abs(m.Bolt.Geometry.Diameter.Value(Linear.mm) - bolt.Geometry.Diameter.Value(Linear.mm)) < 0.0001).Where(k => k.Bolt.Name.Equals(bolt.Name)).FirstOrDefault();
			}

			return resultBoltProof;
		}

		public void SetSelectedBoltProof(IBolt bolt)
		{
			// Replaces the selection without a success check; a bolt with no matching proof sets
			// it to null.
			selectedBoltProof = GetBoltProof(bolt);
		}
	}
}
