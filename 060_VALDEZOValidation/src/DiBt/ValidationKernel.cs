/*
 * Checks a position's geometry and loads against DIBt limits, adding or removing one validation
 * message per rule ID. Most checks follow one pattern: start from fixed millimetre defaults,
 * refine the lower limit from the first rail in RailProvider through the DIBt value kernel, then
 * compare the position's value against both limits. Every branch ends in an Add or a Remove for
 * each ID, so rerunning a check after any input change also clears warnings that no longer apply.
 * Property changes first run the two checks this class adds, then hand the event to the base
 * class. getAllCheckings adds those same two checks to the base list.
 */
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Validation.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VALDEZO.Validation.DiBt
{
	class ValidationKernel : ValidationKernelCore
	{
		/// <summary>
		/// Value kernel for the DIBt design code. It supplies the profile-dependent minimums (edge
		/// distances, rail pair spacing, component thickness, load spacing) used by the overrides
		/// below.
		/// </summary>
		private IValueKernelDIBt _valueKernelDIBt;

		public ValidationKernel(IApplicationService applicationService) : base(applicationService, EDesignCode.DiBt)
		{
			// _valueService comes from the base constructor, so the kernel can only be fetched
			// once base(...) has run.
			_valueKernelDIBt = _valueService.GetKernel<IValueKernelDIBt>();
		}

		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			// While validation is disabled, neither the local checks nor the base handling run.
			if (!Enabled)
			{
				return;
			}

			var checks = new List<Action>();

			switch (args.PropertyName)
			{
				// A profile change affects both the "41/22" Delta N rule and the per-profile rail
				// pair minimum.
				case "Rail.Profil":
					checks.Add(checkLoadsDeltaNForNonDynGripHZA);
					checks.Add(checkRailpairDistance);
					break;

				case "Loads.LoadInputType":
					checks.Add(checkLoadsDeltaNForNonDynGripHZA);
					break;

				default:
					// Any property whose name contains "Delta_N" (single, complex or rail pair
					// loads) reruns the Delta N rule.
					if (args.PropertyName.Contains("Delta_N"))
					{
						checks.Add(checkLoadsDeltaNForNonDynGripHZA);
					}
					break;
			}

			// Erst nacheinander alle checks ausführen, damit alle entsprechenden Validationsanzeigen auch immer funktionieren. 
			// Das PropertyChanged-Event wird immer nur einmal ausgesendet.
			foreach (var check in checks)
			{
				check();
			}
			// Alle Überprüfungen, welche durch Benutzereingabe zu triggern sind
			base.OnPropertyChanged(sender, args);
		}


		protected override IEnumerable<Action> getAllCheckings()
		{
			// Keeps every base check and appends the two local ones, so a full revalidation also
			// covers them.
			return new List<Action>(base.getAllCheckings())
			{
				checkLoadsDeltaNForNonDynGripHZA,
				checkRailpairDistance,
			};
		}


		// Check Requirement 1.6
		protected override void checkC11()
		{
			// Defaults are used when there is no rail or it has no anchors: a 100 mm floor and a
			// 10000 mm ceiling.
			Linear floorBreak = Linear.Create(100, Linear.mm);
			Linear ceilingBreak = Linear.Create(10000, Linear.mm);

			if (Position.Geometry.EdgeC11)
			{
				var railcollection = new List<IRail>(RailProvider.Rails);
				var firstRail = (railcollection.Count > 0) ? railcollection[0] : null;
				if (firstRail != null && firstRail.Anchors.Count > 0)
				{
					// Only the first rail is consulted. For example, a kernel value of 150 raises
					// the floor to 150 mm, so c11 = 120 mm gives a warning.
					floorBreak[Linear.mm] = _valueKernelDIBt.getCmin_s(firstRail.Profile.Name, Position.Geometry.RailPairUsed, Position.Material.IsReinforcedConcrete);
				}

				if (Position.Geometry.c11[Linear.mm] >= floorBreak[Linear.mm])
				{
					Remove(EValidationMessageID.C11FloorBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.C11FloorBreak, this.FloorBreakMessage(EtaDResource.EdgeDistanceInLoadDirection, floorBreak, MeasurementService.MainLinearUnit));
				}

				if (Position.Geometry.c11[Linear.mm] <= ceilingBreak[Linear.mm])
				{
					Remove(EValidationMessageID.C11CeilingBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.C11CeilingBreak, this.CeilingBreakMessage(EtaDResource.EdgeDistanceInLoadDirection, ceilingBreak, MeasurementService.MainLinearUnit));
				}
			}
			else
			{
				// When the edge does not exist, both messages are cleared so no stale warning
				// remains.
				Remove(EValidationMessageID.C11FloorBreak);
				Remove(EValidationMessageID.C11CeilingBreak);
			}
		}

		// Check Requirement 1.7
		protected override void checkC12()
		{
			Linear floorBreak = Linear.Create(100, Linear.mm);
			Linear ceilingBreak = Linear.Create(10000, Linear.mm);

			if (Position.Geometry.EdgeC12)
			{
				var railcollection = new List<IRail>(RailProvider.Rails);
				var firstRail = (railcollection.Count > 0) ? railcollection[0] : null;
				if (firstRail != null && firstRail.Anchors.Count > 0)
				{
					// Same lookup as for c11. Only the floor comes from the kernel; the ceiling
					// stays at 10000 mm.
					floorBreak[Linear.mm] = _valueKernelDIBt.getCmin_s(firstRail.Profile.Name, Position.Geometry.RailPairUsed, Position.Material.IsReinforcedConcrete);
				}

				if (Position.Geometry.c12[Linear.mm] >= floorBreak[Linear.mm])
				{
					Remove(EValidationMessageID.C12FloorBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.C12FloorBreak, this.FloorBreakMessage(EtaDResource.EdgeDistanceTowardsLoadDirection, floorBreak, MeasurementService.MainLinearUnit));
				}
				if (Position.Geometry.c12[Linear.mm] <= ceilingBreak[Linear.mm])
				{
					Remove(EValidationMessageID.C12CeilingBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.C12CeilingBreak, this.CeilingBreakMessage(EtaDResource.EdgeDistanceTowardsLoadDirection, ceilingBreak, MeasurementService.MainLinearUnit));
				}
			}
			else
			{
				Remove(EValidationMessageID.C12FloorBreak);
				Remove(EValidationMessageID.C12CeilingBreak);
			}
		}

		// Check Requirement 1.8
		protected override void checkE1()
		{
			// Sidewise edges default to an 80 mm floor.
			Linear floorBreak = Linear.Create(80, Linear.mm);
			Linear ceilingBreak = Linear.Create(10000, Linear.mm);

			if (Position.Geometry.EdgeE1)
			{
				var railcollection = new List<IRail>(RailProvider.Rails);
				var firstRail = (railcollection.Count > 0) ? railcollection[0] : null;
				// Unlike c11/c12, no anchor is required. Any first rail replaces the default
				// through getEmin.
				if (firstRail != null)
				{
					floorBreak[Linear.mm] = _valueKernelDIBt.getEmin(firstRail.Profile.Name, Position.Geometry.RailPairUsed, Position.Material.IsReinforcedConcrete);
				}

				if (Position.Geometry.e1[Linear.mm] >= floorBreak[Linear.mm])
				{
					Remove(EValidationMessageID.E1FloorBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.E1FloorBreak, this.FloorBreakMessage(EtaDResource.SidewiseEdgeDistanceLEFT, floorBreak, MeasurementService.MainLinearUnit));
				}
				if (Position.Geometry.e1[Linear.mm] <= ceilingBreak[Linear.mm])
				{
					Remove(EValidationMessageID.E1CeilingBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.E1CeilingBreak, this.CeilingBreakMessage(EtaDResource.SidewiseEdgeDistanceLEFT, ceilingBreak, MeasurementService.MainLinearUnit));
				}
			}
			else
			{
				Remove(EValidationMessageID.E1FloorBreak);
				Remove(EValidationMessageID.E1CeilingBreak);
			}
		}

		// Check Requirement 1.9
		protected override void checkE2()
		{
			Linear floorBreak = Linear.Create(80, Linear.mm);
			Linear ceilingBreak = Linear.Create(10000, Linear.mm);

			if (Position.Geometry.EdgeE2)
			{
				var railcollection = new List<IRail>(RailProvider.Rails);
				var firstRail = (railcollection.Count > 0) ? railcollection[0] : null;
				if (firstRail != null)
				{
					// Same getEmin lookup as e1, so both sidewise edges share one floor.
					floorBreak[Linear.mm] = _valueKernelDIBt.getEmin(firstRail.Profile.Name, Position.Geometry.RailPairUsed, Position.Material.IsReinforcedConcrete);
				}

				if (Position.Geometry.e2[Linear.mm] >= floorBreak[Linear.mm])
				{
					Remove(EValidationMessageID.E2FloorBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.E2FloorBreak, this.FloorBreakMessage(EtaDResource.SidewideEdgeDistanceRIGHT, floorBreak, MeasurementService.MainLinearUnit));
				}
				if (Position.Geometry.e2[Linear.mm] <= ceilingBreak[Linear.mm])
				{
					Remove(EValidationMessageID.E2CeilingBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.E2CeilingBreak, this.CeilingBreakMessage(EtaDResource.SidewideEdgeDistanceRIGHT, ceilingBreak, MeasurementService.MainLinearUnit));
				}
			}
			else
			{
				Remove(EValidationMessageID.E2FloorBreak);
				Remove(EValidationMessageID.E2CeilingBreak);
			}
		}

		// Check Requirement 1.10
		protected override void checkRailpairDistance()
		{
			// Starts at +infinity so the first rail's getAmin always wins the Math.Min.
			Linear floorBreak = Linear.Create(Double.PositiveInfinity, Linear.mm);
			Linear ceilingBreak = Linear.Create(10000, Linear.mm);

			if (Position.Geometry.RailPairUsed)
			{
				foreach (IRail rail in new List<IRail>(RailProvider.Rails))
				{
					// The floor is the smallest minimum over all rails. For example, rails with
					// 120 and 150 give 120 mm.
					floorBreak[Linear.mm] = Math.Min(floorBreak[Linear.mm], _valueKernelDIBt.getAmin(rail.Profile.Name, Position.Material.IsReinforcedConcrete));

				}

				if (Position.Geometry.RailPairMargin[Linear.mm] >= floorBreak[Linear.mm])
				{
					Remove(EValidationMessageID.RailpairDistanceFloorBreak);
				}
				else
				{
					// Uses the rail unit instead of the main linear unit for the message.
					Add(EValidationMessageType.Warning, EValidationMessageID.RailpairDistanceFloorBreak, this.FloorBreakMessage(EtaDResource.RailpairDistance, floorBreak, MeasurementService.RailLinearUnit));
				}
				if (Position.Geometry.RailPairMargin[Linear.mm] <= ceilingBreak[Linear.mm])
				{
					Remove(EValidationMessageID.RailpairDistanceCeilingBreak);
				}
				else
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.RailpairDistanceCeilingBreak, this.CeilingBreakMessage(EtaDResource.RailpairDistance, ceilingBreak, MeasurementService.RailLinearUnit));
				}
			}
			else
			{
				// Without a rail pair, the margin is irrelevant and both messages are cleared.
				Remove(EValidationMessageID.RailpairDistanceFloorBreak);
				Remove(EValidationMessageID.RailpairDistanceCeilingBreak);
			}
		}

		// Check Requirement 3.3
		protected override void checkComponentThickness()
		{
			// The default floor is 80 mm plus the back concrete cover. For example, a 30 mm cover
			// gives 110 mm. This check runs regardless of any edge flag.
			Linear floorBreak = Linear.Create(80 + Position.Geometry.ConcreteCoverBack[Linear.mm], Linear.mm);
			Linear ceilingBreak = Linear.Create(10000, Linear.mm);

			var railcollection = new List<IRail>(RailProvider.Rails);
			var firstRail = (railcollection.Count > 0) ? railcollection[0] : null;
			if (firstRail != null && firstRail.Anchors.Count > 0)
			{
				// Looked up by the rail's Name (not Profile.Name), with the cover passed in mm.
				floorBreak[Linear.mm] = _valueKernelDIBt.getHmin(firstRail.Name, Position.Geometry.ConcreteCoverBack[Linear.mm]);
			}

			if (Position.Geometry.ComponentThickness[Linear.mm] >= floorBreak[Linear.mm])
			{
				Remove(EValidationMessageID.ComponentThicknessFloorBreak);
			}
			else
			{
				Add(EValidationMessageType.Warning, EValidationMessageID.ComponentThicknessFloorBreak, this.FloorBreakMessage(EtaDResource.ComponentThickness, floorBreak, MeasurementService.MainLinearUnit));
			}
			if (Position.Geometry.ComponentThickness[Linear.mm] <= ceilingBreak[Linear.mm])
			{
				Remove(EValidationMessageID.ComponentThicknessCeilingBreak);
			}
			else
			{
				Add(EValidationMessageType.Warning, EValidationMessageID.ComponentThicknessCeilingBreak, this.CeilingBreakMessage(EtaDResource.ComponentThickness, ceilingBreak, MeasurementService.MainLinearUnit));
			}
		}

		private void checkLoadsDeltaNForNonDynGripHZA()
		{
			bool error = false;
			// The rule applies only when the position's profile string is exactly "41/22". For any
			// other profile, error stays false and the message is removed.
			if (String.Equals(Position.Rail.Profil, "41/22"))
			{
				if (Position.Loads.LoadInputType == ELoadInputType.Complex)
				{
					foreach (var item in Position.Loads.Pointloads)
					{
						// OR-accumulates, so one non-zero Delta_N among the point loads is enough.
						error |= item.Delta_N[Pointload.N] != 0.0;
					}
					// Rail pair loads are checked only when a rail pair is used and no plain point
					// load has already failed.
					if (!error && Position.Geometry.RailPairUsed)
					{
						foreach (var item in Position.Loads.PointloadsRailPair)
						{
							error |= item.Delta_N[Pointload.N] != 0.0;
						}
					}
				}
				else if (Position.Loads.LoadInputType == ELoadInputType.Simple)
				{
					error |= Position.Loads.SimpleLoad.Delta_N[Pointload.N] != 0.0;
				}
			}
			if (error)
			{
				// Raised as a Warning despite the variable name; the text is a fixed literal
				// rather than a resource.
				Add(EValidationMessageType.Warning, EValidationMessageID.DeltaNonNonDyngripHZA, $"HZA 41/22 does only support a Delta N value equal to 0.");
			}
			else
			{
				Remove(EValidationMessageID.DeltaNonNonDyngripHZA);
			}
		}
		protected override void checkLoadDistance()
		{
			// The minimum spacing for a load pair (second argument true). checkDeltaS uses false
			// for single loads.
			Linear floorBreak = Linear.Create(_valueKernelDIBt.getminLoadDistance(Position.Rail.Profil, true), Linear.mm);
			// 25 mm is the default end offset. It is replaced by the first anchor's x when a
			// profile is set and the first rail has anchors.
			Linear ceilingBreak = Linear.Create(25, Linear.mm);

			if(Position.Rail.Profil != "")
			{
				var railcollection = new List<IRail>(RailProvider.Rails);
				var firstRail = (railcollection.Count > 0) ? railcollection[0] : null;
				if (firstRail != null && firstRail.Anchors.Count > 0)
				{
					ceilingBreak[Linear.mm] = firstRail.Anchors[0].x[Linear.mm];
				}
			}
			// The offset becomes the allowed maximum: rail length minus an offset at each end. For
			// example, length 1000 mm and anchor x 50 mm give 900 mm.
			ceilingBreak[Linear.mm] = Position.Rail.Length[Linear.mm] - 2 * ceilingBreak[Linear.mm];

			// Both limits apply only to a simple load of type LoadPair; otherwise both messages
			// are removed.
			bool isRailPairLoad = Position.Loads.LoadInputType == ELoadInputType.Simple && Position.Loads.SimpleLoad.Type == ESimpleLoadType.LoadPair;

			if (isRailPairLoad && Position.Loads.SimpleLoad.LoadDistance[Linear.mm] < floorBreak[Linear.mm])
			{
				Add(EValidationMessageType.Warning, EValidationMessageID.LoadpairDistanceFloorBreak, this.FloorBreakMessage(EtaDResource.LoadpairDistance, floorBreak, MeasurementService.MainLinearUnit));
			}
			else
			{
				Remove(EValidationMessageID.LoadpairDistanceFloorBreak);
			}
			if (isRailPairLoad && Position.Loads.SimpleLoad.LoadDistance[Linear.mm] > ceilingBreak[Linear.mm])
			{
				Add(EValidationMessageType.Warning, EValidationMessageID.LoadpairDistanceCeilingBreak, this.CeilingBreakMessage(EtaDResource.LoadpairDistance, ceilingBreak, MeasurementService.MainLinearUnit));
			}
			else
			{
				Remove(EValidationMessageID.LoadpairDistanceCeilingBreak);
			}
		}

		protected override void checkDeltaS()
		{
			// Remove all since single checks have different messages
			Remove(EValidationMessageID.DeltaSFloorBreakStart);
			Remove(EValidationMessageID.DeltaSFloorBreak);
			Remove(EValidationMessageID.DeltaSCeilingBreak);
			Remove(EValidationMessageID.DeltaSGreaterRailLength);
			// These two IDs are also set by checkLoadDistance, so their final state depends on
			// which check runs last.
			Remove(EValidationMessageID.LoadpairDistanceFloorBreak);
			Remove(EValidationMessageID.LoadpairDistanceCeilingBreak);


			var loads = Position.Loads.Pointloads;
			// floorBreak is the minimum spacing between single loads. floorBreak2 is the tighter
			// test applied to the second load of a pair.
			Linear floorBreak = Linear.Create(_valueKernelDIBt.getminLoadDistance(Position.Rail.Profil, false), Linear.mm);
			Linear floorBreak2 = Linear.Create(_valueKernelDIBt.getminLoadDistance(Position.Rail.Profil, true), Linear.mm);
			Linear ceilingBreak = Linear.Create(10000, Linear.mm);
			// Running sum of the s spacings, giving each load's position measured from the rail
			// start.
			double s_Sum = 0.0;


			Linear firstLoadOffset = Linear.Create(25, Linear.mm);
			Linear lastLoadOffset = Linear.Create(25, Linear.mm);
			bool doubleCheckLoadpairShift = false;

			if (Position.Rail.Profil != "")
			{
				var railcollection = new List<IRail>(RailProvider.Rails);
				var firstRail = (railcollection.Count > 0) ? railcollection[0] : null;
				if (firstRail != null && firstRail.Anchors.Count > 0)
				{
					// The first load must sit at least as far in as the first anchor. The last
					// load must stay within the distance from the last anchor to the rail end.
					firstLoadOffset[Linear.mm] = firstRail.Anchors[0].x[Linear.mm];
					lastLoadOffset[Linear.mm] = firstRail.Properties.Length[Linear.mm] - firstRail.Anchors[firstRail.Anchors.Count - 1].x[Linear.mm];
				}
			}

			for (int loadIndex = 0; loadIndex < loads.Count; loadIndex++)
			{
				// s_Sum grows before any test, so the comparisons below use the current load's
				// absolute position.
				s_Sum += loads[loadIndex].s[Linear.mm];
				if (doubleCheckLoadpairShift)
				{
					doubleCheckLoadpairShift = false;
				}
				if (loadIndex == 0)
				{
					// The first s is the distance from the rail start, so it is checked against
					// the start offset instead of the spacing minimum.
					if (loads[loadIndex].s[Linear.mm] < firstLoadOffset[Linear.mm])
					{
						Add(EValidationMessageType.Warning, EValidationMessageID.DeltaSFloorBreakStart,
							string.Format(EtaDResource.TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be, firstLoadOffset[Linear.mm], Linear.mm.Symbol));
					}
					else
					{
						Remove(EValidationMessageID.DeltaSFloorBreakStart);
					}
				}
				else
				{
					if (loads[loadIndex].s[Linear.mm] < floorBreak[Linear.mm])
					{
						Add(EValidationMessageType.Warning, EValidationMessageID.DeltaSFloorBreak, this.FloorBreakMessage(EtaDResource.LoadsSpace, floorBreak, MeasurementService.MainLinearUnit));
					}

				}
				// Every load is checked against the 10000 mm ceiling, the first one included.
				if (loads[loadIndex].s[Linear.mm] > ceilingBreak[Linear.mm])
				{
					Add(EValidationMessageType.Warning, EValidationMessageID.DeltaSCeilingBreak, this.CeilingBreakMessage(EtaDResource.LoadsSpace, ceilingBreak, MeasurementService.MainLinearUnit));
				}

				// Use single loads or load Pairs
				if ((loadIndex == 0 || loads[loadIndex].s[Linear.mm] >= floorBreak[Linear.mm]) && (loadIndex > loads.Count - 2 || loads[loadIndex + 1].s[Linear.mm] >= floorBreak[Linear.mm]) || loadIndex == loads.Count - 1)
				{
					// Only the final standalone load is tested against the end offset. For
					// example, with length 1000 and offset 50, s_Sum 960 warns.
					if (loadIndex == loads.Count - 1 && s_Sum > Position.Rail.Length[Linear.mm] - lastLoadOffset[Linear.mm])
					{
						Add(EValidationMessageType.Warning, EValidationMessageID.DeltaSCeilingBreak, this.format(EtaDResource.TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be, lastLoadOffset, MeasurementService.MainLinearUnit));
					}
				}
				else
				{
					// The partner load is checked only against floorBreak2, not floorBreak. For
					// example, with floors 100/50, spacings [60, 120, 40] pair the last two and 40
					// < 50 warns.
					if (loads[loadIndex + 1].s[Linear.mm] < floorBreak2[Linear.mm])
					{
						Add(EValidationMessageType.Warning, EValidationMessageID.LoadpairDistanceFloorBreak, this.FloorBreakMessage(EtaDResource.LoadpairDistance, floorBreak2, MeasurementService.MainLinearUnit));
					}

					// The pre-increment consumes the partner, so the loop's own increment skips
					// it. Its spacing still counts toward s_Sum.
					s_Sum += loads[++loadIndex].s[Linear.mm];
					doubleCheckLoadpairShift = true;
				}

				// Checked after each load or pair. This is the only Error in the class, raised
				// once a load position passes the rail length.
				if (s_Sum > Position.Rail.Length[Linear.mm])
				{
					Add(EValidationMessageType.Error, EValidationMessageID.DeltaSGreaterRailLength, EtaDResource.LoadBeyondRail);
				}
			}
		}

		protected override void checkAnchorArrangement()
		{
			//anchorarrangement always fullfills DIBt requirements
			Remove(EValidationMessageID.RailAnchorStartDistance);
			Remove(EValidationMessageID.RailAnchorEndDistance);
			Remove(EValidationMessageID.RailAnchorInsideDistance);
		}
	}
}
