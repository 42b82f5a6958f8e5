/*
 * Combines the fatigue proofs of every point load in a calculation model into one result.
 * Calculate builds a per-load set for each load, then picks the governing proof and the range of
 * diameters that pass. When any load has no passing proof, it falls back to the largest offered
 * diameter through SetSelectedProofPerDiameter, which also pushes the chosen diameter into each
 * per-load set. Clear resets the shared selection fields, and Calculate calls it before
 * rebuilding.
 */
using System;
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Validation;

namespace VALDEZO.Calculation
{
	internal class FatigueLoadingRailProofTotal : IFatigueLoadingRailProofTotal
	{
		private IList<IFatigueLoadingRailProofsPerLoad> proofsPerLoad = new List<IFatigueLoadingRailProofsPerLoad>();
		private IValueService valueService;
		private IFatigueLoadingRailProof selectedProof;
		private Linear selectedProofDiameter = Linear.Create();
		/// <summary>
		/// -1 means no proof is selected.
		/// </summary>
		private int selectedProofIndex = -1;
		private Linear minBoltDiameterforProofIsSuccessful;
		private Linear maxBoltDiameterforProofIsSuccessful;
		private ICalculationModel calculationModel;
		private IPosition position;
		private IApplicationService applicationService;
		private bool isSuccessful;
		public FatigueLoadingRailProofTotal(IApplicationService applicationService)
		{
			this.applicationService = applicationService;
			valueService = applicationService.GetService<IValueService>();
		}
		public Linear MaxBoltDiameterforProofIsSuccessful
		{
			get
			{
				return maxBoltDiameterforProofIsSuccessful;
			}
		}
		public Linear MinBoltDiameterforProofIsSuccessful
		{
			get
			{
				return minBoltDiameterforProofIsSuccessful;
			}
		}
		public IList<IFatigueLoadingRailProofsPerLoad> ProofsPerLoad
		{
			get
			{
				return proofsPerLoad;
			}
		}
		public IFatigueLoadingRailProof SelectedProof
		{
			get
			{
				return selectedProof;
			}
		}
		public Linear SelectedProofDiameter
		{
			get
			{
				return selectedProofDiameter;
			}
		}
		public int SelectedProofIndex
		{
			get
			{
				return selectedProofIndex;
			}
		}
		public bool IsSuccessful
		{
			get
			{
				// A model without point loads counts as passed. With no model stored, the
				// null-conditional comparison is false and the stored flag decides.
				return calculationModel?.Pointloads.Count == 0 || isSuccessful;
			}
		}
		/// <summary>
		/// For one diameter, picks the load whose proof has the highest utilization and records in
		/// each load the diameter selected so far. A null diameter leaves nothing selected and the
		/// total not passed.
		/// </summary>
		public void SetSelectedProofPerDiameter(Linear diameter)
		{
			selectedProof = null;
			selectedProofDiameter.ValueSI = 0;
			selectedProofIndex = -1;
			double max_Beta = -1;
			isSuccessful = false;
			if (diameter == null)
			{
				return;
			}
			isSuccessful = true;
			for (int i = 0; i < proofsPerLoad.Count; i++)
			{
				IFatigueLoadingRailProof proof = proofsPerLoad[i].GetProofPerDiameter(diameter);
				double curr_Beta = proof.BetaDeltaNRd_l;
				if (selectedProof == null)
				{
					selectedProof = proof;
					selectedProofDiameter.ValueSI = proof.BoltDiameter.ValueSI;
					selectedProofIndex = i;
					max_Beta = curr_Beta;
				}
				else if (curr_Beta > max_Beta)
				{
					selectedProof = proof;
					selectedProofDiameter.ValueSI = diameter.ValueSI;
					selectedProofIndex = i;
					max_Beta = curr_Beta;
				}
				// Each per-load set is re-pointed to the running selection, so its own
				// IsSuccessful is then read for that diameter.
				proofsPerLoad[i].SetSelectedProofPerDiameter(selectedProofDiameter);
				// The total passes only when every per-load set passes after being re-pointed.
				if (isSuccessful && !proofsPerLoad[i].IsSuccessful)
				{
					isSuccessful = false;
				}
			}
		}
		/// <summary>
		/// Returns the index of the load with the highest utilization at the given diameter. It
		/// returns -1 when there are no loads or when any load has no proof for that diameter.
		/// </summary>
		public int GetMaxBeta_deltaN_BoltIndex(Linear diameter)
		{
			double beta = -1;
			int result = -1;
			for (int i = 0; i < proofsPerLoad.Count; i++)
			{
				IFatigueLoadingRailProof proof = proofsPerLoad[i].GetProofPerDiameter(diameter);
				if (proof == null)
				{
					return -1;
				}
				if (proof.BetaDeltaNRd_l > beta)
				{
					result = i;
					beta = proof.BetaDeltaNRd_l;
				}
			}
			return result;
		}
		public void Clear()
		{
			proofsPerLoad.Clear();
			selectedProof = null;
			selectedProofDiameter.ValueSI = 0;
			selectedProofIndex = -1;
			minBoltDiameterforProofIsSuccessful = null;
			maxBoltDiameterforProofIsSuccessful = null;
		}
		public void Calculate(IPosition position, IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
		{
			this.position = position;
			calculationModel = model;
			// Clear runs after the model is stored and resets the min/max diameter range.
			this.Clear();
			for (int i = 0; i < model.Pointloads.Count; i++)
			{
				IDesignLoad linearLoad = model.Pointloads[i];
                proofsPerLoad.Add(new FatigueLoadingRailProofsPerLoad(valueService, position, linearLoad, rail, boltsDiameter));
			}
			double max_Beta = -1;
			for (int i = 0; i < proofsPerLoad.Count; i++)
			{
				if (proofsPerLoad[i].IsSuccessful)
				{
					IFatigueLoadingRailProof successfulProof = proofsPerLoad[i].SelectedProof;
					Linear minDiaWithIsProofSuccessful = null;
					// Scanning from the end and stopping at the first passing proof takes the
					// passing proof nearest the end of the diameter list.
					for (int j = proofsPerLoad[i].Proofs.Count - 1; j >= 0; j--)
					{
						if (proofsPerLoad[i].Proofs[j].IsSuccessful)
						{
							if (minDiaWithIsProofSuccessful == null || proofsPerLoad[i].Proofs[j].BoltDiameter < minDiaWithIsProofSuccessful)
							{
								minDiaWithIsProofSuccessful = proofsPerLoad[i].Proofs[j].BoltDiameter;
								break;
							}
						}
					}
					if (minDiaWithIsProofSuccessful != null)
					{
						// Across loads, the stored maximum keeps the smallest of these per-load
						// values.
						if (maxBoltDiameterforProofIsSuccessful == null || maxBoltDiameterforProofIsSuccessful > minDiaWithIsProofSuccessful)
						{
							maxBoltDiameterforProofIsSuccessful = Linear.Create(minDiaWithIsProofSuccessful[Linear.mm], Linear.mm);
						}
					}
					double curr_beta = successfulProof.BetaDeltaNRd_l;
					if (selectedProof == null)
					{
						selectedProof = successfulProof;
						selectedProofDiameter.ValueSI = selectedProof.BoltDiameter.ValueSI;
						selectedProofIndex = i;
						max_Beta = curr_beta;
					}
					else if (selectedProofDiameter < successfulProof.BoltDiameter || (System.Math.Abs(selectedProofDiameter[Linear.mm] - successfulProof.BoltDiameter[Linear.mm]) < 0.0001 && curr_beta > max_Beta))
					{
						selectedProof = successfulProof;
						selectedProofDiameter.ValueSI = selectedProof.BoltDiameter.ValueSI;
						selectedProofIndex = i;
						// After the assignment above the diameters agree, so max_Beta follows the
						// new selection.
						if (System.Math.Abs(selectedProofDiameter[Linear.mm] - successfulProof.BoltDiameter[Linear.mm]) < 0.0001)
						{
							max_Beta = curr_beta;
						}
					}
				}
				else
				{
					// One failing load fails the whole set: the selection and the diameter range
					// are dropped and the loop stops.
					selectedProof = null;
					selectedProofDiameter.ValueSI = 0;
					selectedProofIndex = -1;
					minBoltDiameterforProofIsSuccessful = null;
					maxBoltDiameterforProofIsSuccessful = null;
					break;
				}
			}
			// Without a selection, the largest diameter in the list is used so that every load
			// still reports a proof. SetSelectedProofPerDiameter then sets the flag from the
			// per-load results.
			if (selectedProof == null)
			{
				isSuccessful = false;
				Linear maxBolt = Linear.Create();
				IList<Linear> boltsDiĺist = boltsDiameter as IList<Linear>;
				for (int i = 0; i < boltsDiĺist.Count; i++)
				{
					if (maxBolt < boltsDiĺist[i])
					{
						maxBolt = boltsDiĺist[i];
					}
				}
				this.SetSelectedProofPerDiameter(maxBolt);
			}
			else
			{
				isSuccessful = true;
				// The smallest passing diameter is taken as the governing selected diameter.
				minBoltDiameterforProofIsSuccessful = Linear.Create(selectedProof.BoltDiameter[Linear.mm], Linear.mm);
			}
		}
	}
}
