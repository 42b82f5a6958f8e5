/*
 * Runs a rail-and-bolt design check for a set of candidate rails and then picks one rail and one
 * bolt to present. Calculate computes the bolt proofs for the whole position once. It then goes
 * rail by rail: it rebuilds each rail's bolts, runs the bending and channel-lip checks, and then
 * the shear-X anchor and movement checks. SelectRailAndBolt and SetSelectBolt read those results
 * to choose a rail, then narrow a target bolt diameter and match a bolt to it. Assigning
 * SelectedBolt passes the diameter to the bolt proof total and to the rail's fire and fatigue
 * proof totals, so the bolt choice must follow the calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Calculation.ICC.Strategies;
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.ICC
{
	internal class CalculationICC : CalculationBase, ICalculationICC, ICalculationCore, ICalculationBase, System.ComponentModel.INotifyPropertyChanged, ICalculationVariant
	{
		private ILocalFlexureOfChannelLipsStrategy localFlexureOfChannelLipsStrategy;

		/// <summary>
		/// Built once in the constructor and filled by every Calculate; the bolt selection reads
		/// its per-load proofs and diameter bounds.
		/// </summary>
		private BoltProofTotalICC boltProofTotal;

		private ShearXAnchorProofStrategy shearXAnchorProofStrategy;

		public override IBoltProofTotal BoltProofTotal => boltProofTotal;

		public override IBolt SelectedBolt
		{
			get
			{
				return selectedBolt;
			}
			set
			{
				if (selectedBolt != value)
				{
					// Keeps the outgoing bolt and bolt proof so both change notifications can
					// report the old and new values.
					IBolt selectedBolt = this.selectedBolt;
					this.selectedBolt = value;
					IBoltProofICC selectedBoltProof = boltProofTotal.SelectedBoltProof;
					boltProofTotal.SetSelectedBoltProof(this.selectedBolt);
					// The fire and fatigue totals are updated only after the field holds the new
					// bolt, because both helpers read this.selectedBolt.
					SetFireExposureRailProof();
					SetFatigueLoadingRailProof();
					firePropertyChanged("SelectedBolt", selectedBolt, value);
					firePropertyChanged("BoltProofTotal", selectedBoltProof, boltProofTotal.SelectedBoltProof);
				}
			}
		}

		public override bool IsSuccessful
		{
			get
			{
				IRail selectedRail = SelectedRail;
				// Succeeds only when a rail is selected and both that rail's proof and the overall
				// bolt proof succeed; with no rail it is false.
				return selectedRail != null && selectedRail.Proof.IsSuccessful && ((IProof)BoltProofTotal).IsSuccessful;
			}
		}

		/// <summary>
		/// Passes the selected bolt's diameter to the rail's fire-exposure total, or null when no
		/// bolt is selected; nothing happens if there is no rail or no fire-exposure total.
		/// </summary>
		private void SetFireExposureRailProof()
		{
			IRail selectedRail = this.selectedRail;
			if (selectedRail != null)
			{
				IRailProofICC railProofICC = selectedRail.Proof.getAs<IRailProofICC>();
				if (railProofICC.FireExposureRailProofTotal != null)
				{
					IBolt selectedBolt = this.selectedBolt;
					if (selectedBolt != null)
					{
						railProofICC.FireExposureRailProofTotal.SetSelectedProofPerDiameter(selectedBolt.Geometry.Diameter);
					}
					else
					{
						railProofICC.FireExposureRailProofTotal.SetSelectedProofPerDiameter(null);
					}
				}
			}
		}

		/// <summary>
		/// Does the same as the fire-exposure helper, but for the fatigue-loading total.
		/// </summary>
		private void SetFatigueLoadingRailProof()
		{
			IRail selectedRail = this.selectedRail;
			if (selectedRail != null)
			{
				IRailProofICC railProofICC = selectedRail.Proof.getAs<IRailProofICC>();
				if (railProofICC.FatigueLoadingRailProofTotal != null)
				{
					IBolt selectedBolt = this.selectedBolt;
					if (selectedBolt != null)
					{
						railProofICC.FatigueLoadingRailProofTotal.SetSelectedProofPerDiameter(selectedBolt.Geometry.Diameter);
					}
					else
					{
						railProofICC.FatigueLoadingRailProofTotal.SetSelectedProofPerDiameter(null);
					}
				}
			}
		}

		/// <summary>
		/// The ICC-specific strategies are created here; the movement strategy is given an ICC
		/// anchor proof strategy.
		/// </summary>
		public CalculationICC(IApplicationService applicationService, int railLocationIndex)
			: base(applicationService, railLocationIndex)
		{
			boltProofTotal = new BoltProofTotalICC(applicationService);
			movementLoadsStrategy = new MovementLoadsStrategy(applicationService, new VALDEZO.Calculation.ICC.Strategies.AnchorProofStrategy(applicationService));
			bendingResistanceStrategy = new VALDEZO.Calculation.ICC.Strategies.BendingResistanceStrategy(applicationService);
			localFlexureOfChannelLipsStrategy = new LocalFlexureOfChannelLipsStrategy(applicationService);
			shearXAnchorProofStrategy = new ShearXAnchorProofStrategy(applicationService);
		}

		protected override void Calculate()
		{
			// Each rail adds two equal steps that together make up 25 points above 50, so a full
			// run ends at 75. With 3 rails each step is 25/6 ≈ 4.17. Math.Max keeps an empty rail
			// list from dividing by zero.
			double progressStep = 25f / (2 * Math.Max(1, rails.Count));
			double progress = 50.0;
			// Bolt proofs are computed for all rails before the per-rail loop, so they do not use
			// the bolts rebuilt inside the loop.
			BoltProof();
			for (int i = 0; i < rails.Count; i++)
			{
				// Cancellation is checked once per rail, so rails after the cancel are left
				// unproved.
				if (isCanceled)
				{
					break;
				}
				// Rebuilds rail.Bolts and runs the bending and lip checks before the rail's shear
				// and movement checks.
				BoltPerRailProof(rails[i]);
				progress += progressStep;
				backgroundWorker.ReportProgress((int)progress);
				RailProof(rails[i]);
				progress += progressStep;
				backgroundWorker.ReportProgress((int)progress);
			}
		}

		protected override void SelectRailAndBolt()
		{
			if (rails.Count == 0)
			{
				SelectedRail = null;
				SelectedBolt = null;
				return;
			}
			SelectedRail = null;
			foreach (IRail rail in rails)
			{
				// Takes the first rail in list order that either passed or matches the rail name
				// stored in the position results.
				if (rail.Proof.IsSuccessful || position.Results.Rail == rail.Name)
				{
					SelectedRail = rail;
					break;
				}
			}
			if (this.selectedRail == null)
			{
				// Fallback: the last rail whose profile name contains neither " TA" nor " R"; if
				// none qualify, the last rail overall.
				List<IRail> standardRails = rails.Where((IRail n) => !n.Profile.Name.Contains(" TA") && !n.Profile.Name.Contains(" R")).ToList();
				if (standardRails.Count() > 0)
				{
					SelectedRail = standardRails.Last();
				}
				else
				{
					SelectedRail = rails.Last();
				}
			}
			SetSelectBolt();
		}

		/// <summary>
		/// GV and FV are treated as interchangeable; any other material must match exactly.
		/// </summary>
		private bool CompareBoltMaterialWithPositionBoltMaterial(IBolt bolt)
		{
			EBoltMaterial material = position.Bolt.Material;
			if (material == EBoltMaterial.GV || material == EBoltMaterial.FV)
			{
				return bolt.Values.Material == EBoltMaterial.FV || bolt.Values.Material == EBoltMaterial.GV;
			}
			return bolt.Values.Material == position.Bolt.Material;
		}

		protected override void SetSelectBolt()
		{
			// The target diameter starts at MaxValue, so if no successful diameter is found, the
			// rail-range clamp brings it down to the rail's largest bolt. boltLength stays -1,
			// which turns off the length filter below.
			double diameter = double.MaxValue;
			double boltLength = -1.0;
			SelectedBolt = null;
			double minBoltDiameter = -1.0;
			double maxBoltDiameter = -1.0;
			SetMinMaxBoltDiamaterOfRail(selectedRail, out minBoltDiameter, out maxBoltDiameter);
			// Converts mm to metres to match ValueSI, e.g. 16 mm becomes 0.016. A rail without
			// bolts yields -0.001 for both bounds.
			minBoltDiameter /= 1000.0;
			maxBoltDiameter /= 1000.0;
			if (boltProofTotal.MinBoltDiameterforProofIsSuccessful != null)
			{
				// For each load case, keeps only proofs whose bolt material matches the position
				// and whose bolt name exists on the selected rail.
				List<List<IBoltProofICC>> bProofsWithFilterAboutMaterialAndExistanceInRail = (from n in boltProofTotal.BoltProofsPerLoad
					select (from m in n.BoltProofs
						where CompareBoltMaterialWithPositionBoltMaterial(m.Bolt) && selectedRail.Bolts.Where((IBolt k) => k.Name == m.Bolt.Name).Any()
						select m).ToList()).ToList();
				double[] successfulDiameters = (from b in (from bProof in bProofsWithFilterAboutMaterialAndExistanceInRail
						from bProof2 in bProof
						select new
						{
							bProof = bProof,
							bProof2 = bProof2
						}).ToList()
					where b.bProof2.IsSuccessful
					select b).Select(b => b.bProof2.Bolt.Geometry.Diameter.ValueSI).Distinct().ToArray();
				List<EBoltStrengthClass> strengthClasses = (from bProof in bProofsWithFilterAboutMaterialAndExistanceInRail
					from bProof2 in bProof
					select bProof2.Bolt.Values.StrengthClass).Distinct().OfType<EBoltStrengthClass>().ToList();
				// Tries the diameters from smallest to largest. A diameter is taken when some
				// strength class has proofs at that size and none of them failed in any load case.
				// For example, if class A fails one load at 0.012 but class B passes every load,
				// 0.012 is chosen.
				foreach (double item in from n in successfulDiameters.ToList()
					orderby n
					select n)
				{
					bool found = false;
					foreach (EBoltStrengthClass mat in strengthClasses)
					{
						if (bProofsWithFilterAboutMaterialAndExistanceInRail.SelectMany((List<IBoltProofICC> bProof) => bProof, (List<IBoltProofICC> bProof, IBoltProofICC bProof2) => new
						{
							bProof = bProof,
							bProof2 = bProof2
						}).Where(b => Math.Abs(b.bProof2.Bolt.Geometry.Diameter.ValueSI - item) < 1E-06 && b.bProof2.Bolt.Values.StrengthClass == mat)
							.Select(b => b.bProof2)
							.Any() && !bProofsWithFilterAboutMaterialAndExistanceInRail.SelectMany((List<IBoltProofICC> bProof) => bProof, (List<IBoltProofICC> bProof, IBoltProofICC bProof2) => new
						{
							bProof = bProof,
							bProof2 = bProof2
						}).Where(b => Math.Abs(b.bProof2.Bolt.Geometry.Diameter.ValueSI - item) < 1E-06 && b.bProof2.Bolt.Values.StrengthClass == mat && !b.bProof2.IsSuccessful)
							.Select(b => b.bProof2)
							.Any())
						{
							diameter = item;
							found = true;
							break;
						}
					}
					if (found)
					{
						break;
					}
				}
			}
			// A failed bolt total with a selected proof overrides the search result with that
			// proof's diameter.
			if (boltProofTotal.SelectedBoltProof != null && !boltProofTotal.IsSuccessful)
			{
				diameter = boltProofTotal.SelectedBoltProofDiameter.ValueSI;
			}
			// Clamps to the rail's bolt range: MaxValue with a 10–20 mm rail becomes 0.020. The
			// max is applied first, so when min > max the min wins; the same holds for the fire
			// and fatigue bounds below.
			diameter = Math.Min(maxBoltDiameter, diameter);
			diameter = Math.Max(minBoltDiameter, diameter);
			IRailProofICC railProofICC = selectedRail.Proof.getAs<IRailProofICC>();
			if (railProofICC.FireExposureRailProofTotal != null && railProofICC.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful != null && railProofICC.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful != null)
			{
				diameter = Math.Min(railProofICC.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI, diameter);
				diameter = Math.Max(railProofICC.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI, diameter);
			}
			if (railProofICC.FatigueLoadingRailProofTotal != null && railProofICC.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful != null && railProofICC.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful != null)
			{
				diameter = Math.Min(railProofICC.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI, diameter);
				diameter = Math.Max(railProofICC.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI, diameter);
			}
			// A positive diameter fixed on the position overrides all the narrowing above; it is
			// read in metres.
			if (!position.Bolt.Diameter[Linear.mm].Equals(double.NaN) && position.Bolt.Diameter[Linear.mm] > 0.0001)
			{
				diameter = position.Bolt.Diameter[Linear.m];
			}
			// A bolt whose name matches the stored result bolt name is selected and wins over any
			// diameter logic.
			for (int i = 0; i < selectedRail.Bolts.Count; i++)
			{
				if (selectedRail.Bolts[i].Name == position.Results.Bolts)
				{
					SelectedBolt = selectedRail.Bolts[i];
					return;
				}
			}
			// Scans the rail's bolts in order for the first one at least as large as the target
			// within 1e-7 m; a negative target accepts any bolt.
			for (int j = 0; j < selectedRail.Bolts.Count; j++)
			{
				if (diameter < 0.0 || selectedRail.Bolts[j].Geometry.Diameter.ValueSI - diameter > -1E-07)
				{
					if (!(boltLength < 0.0) && !(Math.Abs(selectedRail.Bolts[j].Geometry.Length.ValueSI - boltLength) < 1E-07))
					{
						continue;
					}
					// Gathers proofs at the target diameter (within 1e-5 m) that match the
					// material and belong to the rail.
					List<List<IBoltProofICC>> bProofsWithFilterAboutDiameter = boltProofTotal.BoltProofsPerLoad.Select((IBoltProofsPerLoadICC n) => n.BoltProofs.Where((IBoltProofICC m) => Math.Abs(m.Bolt.Geometry.Diameter.ValueSI - diameter) < 1E-05 && CompareBoltMaterialWithPositionBoltMaterial(m.Bolt) && selectedRail.Bolts.Where((IBolt k) => k.Name == m.Bolt.Name).Any()).ToList()).ToList();
					List<EBoltStrengthClass> strengthClasses = (from bProof in bProofsWithFilterAboutDiameter
						from bProof2 in bProof
						select bProof2.Bolt.Values.StrengthClass).Distinct().OfType<EBoltStrengthClass>().ToList();
					// The first strength class whose proofs at this diameter all passed supplies a
					// successful bolt. The guard guarantees that First finds one, and the bolt is
					// then mapped back to the rail's own instance by name.
					foreach (EBoltStrengthClass mat in strengthClasses)
					{
						if (bProofsWithFilterAboutDiameter.SelectMany((List<IBoltProofICC> bProof) => bProof, (List<IBoltProofICC> bProof, IBoltProofICC bProof2) => new
						{
							bProof = bProof,
							bProof2 = bProof2
						}).Where(b => b.bProof2.Bolt.Values.StrengthClass == mat)
							.Select(b => b.bProof2)
							.Any() && !bProofsWithFilterAboutDiameter.SelectMany((List<IBoltProofICC> bProof) => bProof, (List<IBoltProofICC> bProof, IBoltProofICC bProof2) => new
						{
							bProof = bProof,
							bProof2 = bProof2
						}).Where(b => b.bProof2.Bolt.Values.StrengthClass == mat && !b.bProof2.IsSuccessful)
							.Select(b => b.bProof2)
							.Any())
						{
							IBolt bolt = bProofsWithFilterAboutDiameter.SelectMany((List<IBoltProofICC> bProof) => bProof, (List<IBoltProofICC> bProof, IBoltProofICC bProof2) => new
							{
								bProof = bProof,
								bProof2 = bProof2
							}).Where(b => b.bProof2.Bolt.Values.StrengthClass == mat && b.bProof2.IsSuccessful)
								.Select(b => b.bProof2.Bolt)
								.First();
							SelectedBolt = selectedRail.Bolts.Where((IBolt b) => b.Name == bolt.Name).FirstOrDefault();
							break;
						}
					}
					if (SelectedBolt != null)
					{
						break;
					}
					// Without a fixed position diameter, the scan stops at the first bolt that
					// passes the size test, even if no bolt was chosen.
					if (position.Bolt.Diameter[Linear.mm].Equals(double.NaN) || !(position.Bolt.Diameter[Linear.mm] > 0.0001))
					{
						break;
					}
					// With a fixed diameter, falls back to the first rail bolt of that size,
					// whatever its proof result.
					List<IBolt> matchingBolts = selectedRail.Bolts.Where((IBolt n) => Math.Abs(n.Geometry.Diameter.ValueSI - diameter) < 1E-05).ToList();
					if (matchingBolts.Count <= 0)
					{
						break;
					}
					SelectedBolt = matchingBolts.First();
					break;
				}
			}
			// Last resort: the rail's last bolt.
			if (selectedBolt == null && selectedRail.Bolts.Count > 0)
			{
				SelectedBolt = selectedRail.Bolts[selectedRail.Bolts.Count - 1];
			}
		}

		private void BoltProof()
		{
			boltProofTotal.Calculate(position, rails, CalculationModel);
		}

		private void BoltPerRailProof(IRail rail)
		{
			if (!position.Bolt.IsClampingLength)
			{
				// Bolts without Values are dropped; a clamping length is passed only when the
				// position asks for one.
				rail.Bolts = factoryService.createBolts(position.Common.DesignCode, rail, position.Bolt.Material, null).Where((IBolt b) => b.Values != null).ToList();
			}
			else
			{
				Linear clampingLength = Linear.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
				rail.Bolts = factoryService.createBolts(position.Common.DesignCode, rail, position.Bolt.Material, clampingLength).Where((IBolt b) => b.Values != null).ToList();
			}
			IEnumerable<IBolt> bolts = rail.Bolts;
			// The distinct diameters of the rebuilt bolts feed the channel-lip check.
			IEnumerable<Linear> diameters = factoryService.getDiameters(bolts);
			bendingResistanceStrategy.Proof(rail, CalculationModel);
			localFlexureOfChannelLipsStrategy.Proof(rail, diameters, CalculationModel);
		}

		private void RailProof(IRail rail)
		{
			shearXAnchorProofStrategy.Proof(rail, CalculationModel);
			movementLoadsStrategy.Proof(rail, CalculationModel);
		}

		/// <summary>
		/// Returns the smallest and largest bolt diameters in mm, or -1 for both when the rail has
		/// no bolts.
		/// </summary>
		private void SetMinMaxBoltDiamaterOfRail(IRail rail, out double minBoltDiameter, out double maxBoltDiameter)
		{
			IList<Linear> list = factoryService.getDiameters(rail.Bolts) as IList<Linear>;
			minBoltDiameter = -1.0;
			maxBoltDiameter = -1.0;
			if (list.Count == 0)
			{
				return;
			}
			minBoltDiameter = list[0][Linear.mm];
			maxBoltDiameter = list[0][Linear.mm];
			for (int i = 1; i < list.Count; i++)
			{
				if (minBoltDiameter > list[i][Linear.mm])
				{
					minBoltDiameter = list[i][Linear.mm];
				}
				if (maxBoltDiameter < list[i][Linear.mm])
				{
					maxBoltDiameter = list[i][Linear.mm];
				}
			}
		}
	}
}
