/*
 * Validation rules for the ICC design code, plugged into the shared kernel base by overriding its
 * checks. Property changes and full revalidation both end in check methods that read the current
 * Position and record results through Add and Remove keyed by message ID. Each check clears its ID
 * when the condition passes. ICC adds a concrete check and overrides the manual hnom, concrete
 * cover, load spacing and design load rules with its own limits.
 */
using SellaVia.Log;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using FentaVan.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using VALDEZO.Validation.Resources;

namespace VALDEZO.Validation.ICC
{
    internal class ValidationKernel : ValidationKernelCore
    {
        public ValidationKernel(IApplicationService applicationService)
            : base(applicationService, EDesignCode.ICC)
        {

        }

        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // A disabled kernel ignores every change, including the base handling.
            if(!Enabled) { return; }

            // The base handler runs before the ICC-specific actions and again after them.
            base.OnPropertyChanged(sender, args);

            var actions = new List<Action>();

            switch (args.PropertyName)
            {
                // Only an exact match on this name triggers the concrete check; nested or indexed
                // names do not.
                case "Material.Concrete":
                    actions.Add(checkConcrete);
                    break;
            }

            foreach (var action in actions)
            {
                action();
            }

            base.OnPropertyChanged(sender, args);
        }

        protected override IEnumerable<Action> getAllCheckings()
        {
            // Full revalidation runs every base check first, then checkConcrete.
            return new List<Action>(base.getAllCheckings()) { checkConcrete };
        }

        /// <summary>
        /// Concrete is stored as text and must parse as an integer: "25" clears the message, while
        /// an empty value or "25.5" records an error.
        /// </summary>
        public void checkConcrete()
        {
            int number = 0;

            if (string.IsNullOrEmpty(Position.Material.Concrete))
            {
                Add( EValidationMessageType.Error, EValidationMessageID.ManualConcreteIsNotValid, "Concrete is empty");
            }
            else if (!int.TryParse(Position.Material.Concrete, out number))
            {
                Add(EValidationMessageType.Error, EValidationMessageID.ManualConcreteIsNotValid, string.Format("{0} is not a valid value for concrete.", Position.Material.Concrete));
            }
            else
            {
                Remove(EValidationMessageID.ManualConcreteIsNotValid);
            }
        }

        protected override void checkManualHnom()
        {
            // Cleared first so the message reflects only this run; if hnom is not manual, nothing
            // else is checked.
            Remove(EValidationMessageID.ManualHnom);

            var unit = MeasurementService.RailLinearUnit;

            if (Position.Rail.IsManualhNom)
            {
                //VDI manueller hnom
                if (string.IsNullOrEmpty(Position.Rail.Profil))
                {
                    // Without a profile the lower bound is a fixed 82 mm; the bound is converted
                    // to the rail unit only for the message text.
                    if (Position.Rail.ManualhNom[Linear.mm] < 82)
                    {
                        var minValue = Linear.CreateInUnit(82, Linear.mm).Value(unit);
                        Add(EValidationMessageType.Error, EValidationMessageID.ManualHnom, string.Format(EtaDResource.HasToBeAtLeast12Format, "manual hnom", MeasurementService.RoundAndFormat(minValue, unit), unit.Symbol));
                    }
                }
                //EMM manueller hnom, automatisch 82mm - Höhe des Schienenkopfes min.
                else
                {
                    // With a profile, the minimum comes from a rail built with automatic hnom: its
                    // effective depth from the ICC value kernel plus the first anchor's head
                    // height, for example 70 + 12 = 82 in the rail unit. If the factory returns no
                    // rail, the check is skipped.
                    var railToGetMinHnom = _factoryService.createRails(new CreateRailOptions() { ManualHnom = false }).FirstOrDefault();
                   
                    if(railToGetMinHnom != null)
                    {
                        // First throws if that rail has no anchors.
                        var anchor = railToGetMinHnom.Anchors.First();

                        var minValue = _valueService.GetKernel<VALDEZO.Contracts.ValueKernels.IValueKernelICC>().getHef(railToGetMinHnom, Position.Rail.Material).Value(unit);
                        minValue = minValue + anchor.Properties.Geometry.HeadHeight.Value(unit);

                        // Compared in the rail's linear unit, the same unit minValue was computed
                        // in.
                        if (Position.Rail.ManualhNom[unit] < minValue)
                        {
                            Add(EValidationMessageType.Error, EValidationMessageID.ManualHnom, string.Format(EtaDResource.HasToBeAtLeast12Format, "manual hnom", MeasurementService.RoundAndFormat(minValue, unit), unit.Symbol));
                        }
                    }
                }
            }
        }

        protected override void checkConcreteCover()
        {
            // Inclusive range of 0 to 1000 mm on the back cover; each bound has its own ID and is
            // set or cleared independently.
            var minValue = Linear.CreateInUnit(0, Linear.mm);
            var maxValue = Linear.CreateInUnit(1000, Linear.mm);

            if (Position.Geometry.ConcreteCoverBack[Linear.mm] < minValue.Value(Linear.mm))
            {
                Add(EValidationMessageType.Error, EValidationMessageID.ConcreteCoverFloorBreak,
                    FloorBreakMessage(EtaDResource.ConcreteCover, minValue, MeasurementService.MainLinearUnit));
            }
            else
            {
                Remove(EValidationMessageID.ConcreteCoverFloorBreak);
            }

            if (Position.Geometry.ConcreteCoverBack[Linear.mm] > maxValue.Value(Linear.mm))
            {
                Add(EValidationMessageType.Error, EValidationMessageID.ConcreteCoverCeilingBreak,
                    CeilingBreakMessage(EtaDResource.ConcreteCover, maxValue, MeasurementService.MainLinearUnit));
            }
            else
            {
                Remove(EValidationMessageID.ConcreteCoverCeilingBreak);
            }
        }

        protected override void checkDeltaS()
        {
            // Defaults for the gap between loads; a positive bolt diameter replaces the minimum
            // with 8d/3, so 12 mm gives 32 mm.
            var minValue = Linear.CreateInUnit(21.3, Linear.mm);
            var maxValue = Linear.CreateInUnit(10000, Linear.mm);
            double sumLoadSAfterFirst = 0;

            if (Position.Bolt.Diameter[Linear.mm] > 0)
            {
                // Value with two arguments overwrites minValue in place, which is why the bounds
                // are reset at the end of each iteration.
                minValue.Value(Linear.mm, 8 * (Position.Bolt.Diameter[Linear.mm] / 3));
            }

            // All four spacing messages are cleared up front, so they stay cleared when loads are
            // not entered as complex input.
            Remove(EValidationMessageID.DeltaSFloorBreakStart);
            Remove(EValidationMessageID.DeltaSFloorBreak);
            Remove(EValidationMessageID.DeltaSCeilingBreak);
            Remove(EValidationMessageID.DeltaSGreaterRailLength);

            if (Position.Loads.LoadInputType == ELoadInputType.Complex)
            {
                IRail firstRail = null;

                // Rail anchor positions are used only when a profile is set; an empty profile
                // falls back to fixed 25 mm margins.
                if (Position.Rail.Profil != "")
                {
                    var rails = new List<IRail>(RailProvider.Rails);
                    firstRail = (rails.Count > 0) ? rails[0] : null;
                }

                foreach (var load in Position.Loads.Pointloads)
                {
                    // For the first load the minimum becomes its distance from the rail start: 25
                    // mm without a profile, otherwise the first anchor's position. Loads are
                    // matched by reference, so a single load is both first and last.
                    if (load == Position.Loads.Pointloads[0])
                    {
                        if (Position.Rail.Profil == "")
                        {
                            minValue.Value(Linear.mm, 25);
                        }
                        else
                        {
                            if (firstRail != null && firstRail.Anchors.Count > 0)
                            {
                                minValue.Value(Linear.mm, firstRail.Anchors[0].x.Value(Linear.mm));
                            }
                        }
                    }

                    if (load == Position.Loads.Pointloads[Position.Loads.Pointloads.Count - 1])
                    {
                        // The s values are gaps, so the sum of all gaps before the last load plus
                        // its own s is its absolute position; gaps of 100, 200 and 300 give 300 +
                        // 300 = 600 mm.
                        sumLoadSAfterFirst = 0;
                        for (int i = 0; i < Position.Loads.Pointloads.Count - 1; i++)
                        {
                            sumLoadSAfterFirst += Position.Loads.Pointloads[i].s[Linear.mm];
                        }

                        if (Position.Rail.Profil != "")
                        {
                            if (firstRail != null && firstRail.Anchors.Count > 0)
                            {
                                // The last load may not lie past the last anchor, or past Length
                                // minus 25 mm without a profile; with Length 1000 that is 975 mm,
                                // so 600 passes.
                                maxValue.Value(Linear.mm, firstRail.Anchors[firstRail.Anchors.Count - 1].x.Value(Linear.mm));
                            }
                        }
                        else
                        {
                            maxValue.Value(Linear.mm, Position.Rail.Length[Linear.mm] - 25);
                        }
                    }

                    if (load == Position.Loads.Pointloads[0])
                    {
                        // The first gap is checked against the start bound and every later gap
                        // against the between-loads bound.
                        if (load.s[Linear.mm] < minValue.Value(Linear.mm))
                        {
                            Add(EValidationMessageType.Error,
                                EValidationMessageID.DeltaSFloorBreak,
                                format(EtaDResource.TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be, minValue, MeasurementService.MainLinearUnit));
                        }
                    }
                    else
                    {
                        if (load.s[Linear.mm] < minValue.Value(Linear.mm))
                        {
                            Add(EValidationMessageType.Error,
                                EValidationMessageID.DeltaSFloorBreakStart,
                                format(EtaDResource.TheLastDistanceBetweenTheLoadsMustBeAtLeast01Be1, minValue, MeasurementService.MainLinearUnit));
                        }
                    }

                    if (load == Position.Loads.Pointloads[Position.Loads.Pointloads.Count - 1])
                    {
                        if (load.s[Linear.mm] + sumLoadSAfterFirst > maxValue.Value(Linear.mm))
                        {
                            // The message reports the required end distance, which is Length minus
                            // the maximum position.
                            Add(EValidationMessageType.Error,
                                EValidationMessageID.DeltaSCeilingBreak,
                                format(EtaDResource.TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be,
                                    Linear.CreateInUnit(Position.Rail.Length[Linear.mm] - maxValue.Value(Linear.mm), Linear.mm),
                                    MeasurementService.MainLinearUnit));
                        }
                    }

                    // sumLoadSAfterFirst is filled only at the last load, so earlier loads compare
                    // just their own gap with the rail length; this raises a note, not an error.
                    if (load.s[Linear.mm] + sumLoadSAfterFirst > Position.Rail.Length[Linear.mm])
                    {
                        Add(EValidationMessageType.Note, EValidationMessageID.DeltaSGreaterRailLength, EtaDResource.LoadBeyondRail);
                    }


                    // Restores the defaults overwritten for the first or last load before the next
                    // load is checked.
                    minValue.Value(Linear.mm, 21.3);
                    maxValue.Value(Linear.mm, 10000);

                    if (Position.Bolt.Diameter[Linear.mm] > 0)
                    {
                        minValue.Value(Linear.mm, 8 * (Position.Bolt.Diameter[Linear.mm] / 3));
                    }
                }
            }
        }

        protected override void checkDesignLoad(IDesignLoad load, Pointload minValue, Pointload maxValue)
        {
            // Loads are not checked when no bracket is selected.
            if (Position.Common.BracketType == EFixture.None)
            {
                return;
            }

            // Nxd has its own fixed floor of -1000 kN, while Nd and Vd share minValue.
            var minNxd = Pointload.CreateInUnit(-1000, Pointload.kN);

            // Because of else if, Nxd is tested only when Nd and Vd pass, so a load yields at most
            // one floor message; the same holds for the ceiling. Nothing here removes earlier
            // messages.
            if (load.Nd[Pointload.kN] < minValue.Value(Pointload.kN) || load.Vd[Pointload.kN] < minValue.Value(Pointload.kN))
            {
                Add(EValidationMessageType.Error, EValidationMessageID.PointLoadFloorBreak, FloorBreakMessage(EtaDResource.Pointload, minValue, MeasurementService.MainPointloadUnit));
            }
            else if (load.Nxd[Pointload.kN] < minNxd.Value(Pointload.kN))
            {
                Add(EValidationMessageType.Error, EValidationMessageID.PointLoadFloorBreak, FloorBreakMessage(EtaDResource.Pointload, minNxd, MeasurementService.MainPointloadUnit));
            }

            if (load.Nd[Pointload.kN] > maxValue.Value(Pointload.kN) || load.Vd[Pointload.kN] > maxValue.Value(Pointload.kN))
            {
                Add(EValidationMessageType.Error, EValidationMessageID.PointLoadCeilingBreak, CeilingBreakMessage(EtaDResource.Pointload, maxValue, MeasurementService.MainPointloadUnit));
            }
            else if (load.Nxd[Pointload.kN] > maxValue.Value(Pointload.kN))
            {
                // Above the ceiling, Nxd uses the same maxValue as Nd and Vd.
                Add(EValidationMessageType.Error, EValidationMessageID.PointLoadCeilingBreak, CeilingBreakMessage(EtaDResource.Pointload, maxValue, MeasurementService.MainPointloadUnit));
            }
        }
    }
}
