/*
 * Keeps a design position's validation messages in step with its inputs: each check compares one
 * value with fixed limits or with limits taken from rails and brackets, then adds a message under
 * a fixed ID or removes that ID when the value is in range. OnPropertyChanged maps a changed
 * property path to the checks that depend on it, runs them in order and raises one list-changed
 * notification. Rail provider changes arrive as weak events, replace the cached Rails collection
 * and rerun the rail-dependent checks. Per-bracket limits go through two shared helpers that
 * gather every failing bracket into one message per ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VALDEZO.Contracts;
using VALDEZO.Validation.Extensions;
using VALDEZO.Validation.Resources;
using SellaVia.Log;
using System.ComponentModel;
using static VALDEZO.Validation.Extensions.PropertyChangedEventArgsExtensions;
using VALDEZO.Contracts.ValueKernels;
using SellaVia.Measurement;
using System.Collections.Specialized;

namespace VALDEZO.Validation
{
    /// <summary>
    /// Validator class.
    /// </summary>
    internal partial class ValidationKernelCore : AValidationKernelBase, IWeakEventListener
    {
        /// <remarks>
        /// The designs validator checks following things:
        /// - C11 (EdgeDistanceInLoadDirection) Range: 40 - 10,000 mm.
        /// - C12 (EdgeDistanceTowardsLoadDirection) Range: 40 - 10,000 mm.
        /// - E1 (SidewiseEdgeDistanceLEFT) Range: 15 - 10,000 mm.
        /// - E2 (SidewideEdgeDistanceRIGHT) Range: 15 - 10,000 mm.
        /// - ConcreteCoverBack Range: 15 - 1,000 mm.
        /// - ComponentThickness (mainly) Range: 100 - 10,000 mm.
        /// - Yield strength of steel (Fyk) Range: 100 - 1,000 MN/m²
        /// - Number of positions (Common.Count) Range: 1 - 10,000
        /// - RailLength Range: given by the available rail lengths.
        /// 
        /// Load Datapoints
        /// - DeltaS (Interval between load datapoints) Range: given by the anchor positions of the rails.
        /// 
        /// Load Corridor
        /// - ShiftInterval (interval) Range: 0 mm - 10,000 mm
        /// - MaxShift Range: 0 mm - 10,000 mm.
        /// 
        /// Load
        /// - Load Factor (DeadLoadFactor) Range: 0 to 10.
        /// - Load Factor (LiveLoadFactor) Range: 0 to 10.
        /// - Loads (loads) Range: 0 - 1,000 kN.
        /// - DeltaN Range: 0 - Nkq.
        /// 
        /// Fixture
        /// - Clampinglength (Clampinglength) Range: 0-1000 mm
        /// - Lever Arm (LeverArm) Range: 0-100 mm
        /// 
        /// Bracket
        /// - BoltSpacing (distance between 2 bolts) must have a distance of 2 x boltdiameter or greater
        /// </remarks>
        /// <param name="applicationService">The application service.</param>
        /// <param name="designCode">The design code.</param>
        public ValidationKernelCore(IApplicationService applicationService, EDesignCode designCode) : base(applicationService, designCode)
        {
            // Services are resolved once here. RailProvider is assigned through its property
            // rather than the field, so the setter also registers this kernel for the provider's
            // Rails change notifications.
            _valueService = applicationService.GetService<IValueService>();
            RailProvider = applicationService.GetService<IRailProvider>();
            _factoryService = applicationService.GetService<IFactoryService>();
            _valueKernelETA = _valueService.GetKernel<IValueKernelETA>();
        }

        /// <summary>
        /// Bolt edge margin of 20 mm, shared by the minimum width, horizontal bolt edge, channel,
        /// top-load and TOS length checks; each converts it with Value(unit) to the unit it
        /// compares in.
        /// </summary>
        private Linear _boltEdgeDistance = Linear.Create(20, Linear.mm);

        protected IValueService _valueService;
        protected IValueKernelETA _valueKernelETA;
        protected IFactoryService _factoryService;

        /// <summary>
        /// Replacing the provider moves the weak Rails listener from the old instance to the new
        /// one. Assigning the same instance again does nothing. A null provider leaves no listener,
        /// but the checks that read RailProvider.Rails still need a provider to be set.
        /// </summary>
        public IRailProvider RailProvider
        {
            get => m_railProvider;
            set
            {
                if (m_railProvider != value)
                {
                    // Detaching first means notifications from a provider that is no longer in use
                    // cannot reach ReceiveWeakEvent and overwrite Rails.
                    if (m_railProvider != null) PropertyChangedEventManager.RemoveListener(m_railProvider, this, nameof(RailProvider.Rails));
                    m_railProvider = value;
                    // Registered for the Rails property only. Because the registration goes
                    // through the weak event manager, the provider does not keep this kernel
                    // alive.
                    if (m_railProvider != null) PropertyChangedEventManager.AddListener(m_railProvider, this, nameof(RailProvider.Rails));
                }
            }
        }
        protected IRailProvider m_railProvider;

        /// <summary>
        /// Cached rail collection, set only from ReceiveWeakEvent when the provider reports a new
        /// Rails value, and null until then; the checks below read RailProvider.Rails directly, not
        /// this cache.
        /// </summary>
        protected IEnumerable<IRail> m_rails;
        protected IEnumerable<IRail> Rails
        {
            get => m_rails;
            set
            {
                // Reference comparison: a new collection instance swaps the listener and reruns
                // the rail checks, while assigning the same instance again does nothing.
                if (m_rails != value)
                {
                    // A collection listener is only registered when the collection implements
                    // INotifyCollectionChanged; a plain enumerable is cached without one. Removing
                    // before assigning keeps at most one registration per collection.
                    if (m_rails is INotifyCollectionChanged) CollectionChangedEventManager.RemoveListener(m_rails as INotifyCollectionChanged, this);
                    m_rails = value;
                    if (m_rails is INotifyCollectionChanged) CollectionChangedEventManager.AddListener(m_rails as INotifyCollectionChanged, this);
                    // Runs after the listeners are in place, so the rail-dependent checks start
                    // from the new collection.
                    OnRailsChanged(value);
                }
            }
        }

        /// <summary>
        /// Manage weak event notifications.
        /// </summary>
        /// <param name="managerType"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, System.EventArgs e)
        {
            // Dispatches by manager type. A Rails property change on the provider pulls in the new
            // collection; any other property name falls through to false.
            if (managerType.Equals(typeof(PropertyChangedEventManager)))
            {
                if (string.Equals(((PropertyChangedEventArgs)e).PropertyName, nameof(RailProvider.Rails)))
                {
                    // Goes through the Rails setter, which swaps the collection listener and
                    // reruns the rail checks via OnRailsChanged.
                    Rails = m_railProvider.Rails;
                    return true;
                }                            
            }
            else if (managerType.Equals(typeof(CollectionChangedEventManager)))
            {
                // Item changes inside the rail collection are acknowledged as handled; no check
                // runs for them in this method.
                return true;
            }
            // Returning false reports to the weak event manager that this event was not handled.
            return false;
        }

        /// <summary>
        /// Handles note <see cref="PropertyChangedEventManager"/> events from:
        /// - Position (<see cref="IPosition"/>)
        /// - Validation Checker (this instance)
        /// </summary>
        /// <param name="sender">Usually Position</param>
        /// <param name="args">Eventargs</param>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Checks are collected first and run afterwards, so one property path can schedule
            // several checks in a fixed order and the message list is announced only once. The
            // keys are dotted property paths relative to the position, such as Rail.Length; a path
            // that matches no case and none of the prefix tests below schedules nothing but still
            // triggers the notification.
            var actions = new List<Action>();
            switch (args.PropertyName)
            {
                // A new profile or material changes the rail properties that feed anchor
                // positions, CMin edge distances and the minimum thickness, so every rail-derived
                // check reruns.
                case "Rail.Profil":
                case "Rail.Material":
                    actions.Add(checkRailLength);
                    actions.Add(checkAnchorArrangement);
                    actions.Add(checkDeltaS);
                    actions.Add(checkC11);
                    actions.Add(checkC12);
                    actions.Add(checkE1);
                    actions.Add(checkE2);
                    actions.Add(checkComponentThickness);
                    actions.Add(checkManualHnom);
                    break;

                // The three manual hNom paths only rerun the hNom check.
                case "Rail.IsManualhNom":
                case "Rail.ManualhNom":
                case "Rail.ManualhNom.ValueSI":
                    actions.Add(checkManualHnom);
                    break;

                // A new rail length moves the rail end relative to anchors and loads, so rail
                // length, anchor arrangement, load positions and thickness are checked again.
                case "Rail.Length":
                    actions.Add(checkRailLength);
                    actions.Add(checkAnchorArrangement);
                    actions.Add(checkPointLoads);
                    actions.Add(checkDeltaS);
                    actions.Add(checkComponentThickness);
                    actions.Add(checkRailpairDistance);
                    break;

                case "Common.Count":
                    actions.Add(checkCommonCount);
                    break;

                case "Bolt.ClampingLength":
                    actions.Add(checkClampingLength);
                    break;

                // Toggling stand-off fixing matters as well as the lever arm value, because
                // checkLeverArm clears both of its messages when stand-off fixing is off.
                case "Bolt.IsStandOffFixing":
                case "Bolt.LeverArm.ValueSI":
                    actions.Add(checkLeverArm);
                    break;

                // The bolt diameter is rechecked together with load spacing and all four edge
                // distances.
                case "Bolt.Diameter":
                    actions.Add(checkDeltaS);
                    actions.Add(checkC11);
                    actions.Add(checkC12);
                    actions.Add(checkE1);
                    actions.Add(checkE2);
                    break;

                case "Loads.LoadCorridor.maxLoadMovement":
                    actions.Add(checkMaxShift);
                    break;

                case "Loads.LoadCorridor.loadMovementIntermediateStepWidth":
                    actions.Add(checkShiftInterval);
                    break;

                case "Loads.DeadLoadFactor":
                    actions.Add(checkDeadLoad);
                    break;

                case "Loads.LiveLoadFactor":
                    actions.Add(checkLiveLoad);
                    break;

                // Switching the corridor type reruns both corridor checks; checkShiftInterval also
                // compares the step width with the maximum movement.
                case "Loads.LoadCorridor.LoadCorridorType":
                    actions.Add(checkMaxShift);
                    actions.Add(checkShiftInterval);
                    break;

                // The edge flag and the distance share one check: with EdgeE2 off, checkE2 clears
                // its messages instead of testing the range.
                case "Geometry.e2":
                case "Geometry.EdgeE2":
                    actions.Add(checkE2);
                    break;

                case "Geometry.e1":
                case "Geometry.EdgeE1":
                    actions.Add(checkE1);
                    break;

                // Concrete cover also reruns the thickness check, whose minimum comes from the
                // value provider for each rail together with this position.
                case "Geometry.ConcreteCoverBack":
                    actions.Add(checkConcreteCover);
                    actions.Add(checkComponentThickness);
                    break;

                case "Geometry.ComponentThickness":
                    actions.Add(checkComponentThickness);
                    break;

                // c11 is part of the TOS bracket length minimum, so that bracket check reruns with
                // the c11 edge check.
                case "Geometry.c11":
                case "Geometry.EdgeC11":
                    actions.Add(checkC11);
                    actions.Add(checkBracketMinLengthTos);
                    break;

                case "Geometry.c12":
                case "Geometry.EdgeC12":
                    actions.Add(checkC12);
                    break;

                case "Reinforcement.Fyk":
                    actions.Add(checkFyk);
                    break;

                case "Rail.RolledType":
                    actions.Add(checkComponentThickness);
                    break;

                case "Rail.RailProfileType":
                    actions.Add(checkPointLoads);
                    break;

                case "Rail.IsCustomAnchorCount":
                case "Rail.CustomAnchorCount":
                    actions.Add(checkAnchorArrangement);
                    break;

                case "Material.IsReinforcedConcrete":
                    actions.Add(checkC11);
                    actions.Add(checkC12);
                    actions.Add(checkE1);
                    actions.Add(checkE2);
                    actions.Add(checkRailpairDistance);
                    break;

                // Turning the rail pair on or off adds or drops the second load list in the point
                // load and deltaN checks, and reruns the edge and rail pair checks.
                case "Geometry.RailPairMargin":
                case "Geometry.RailPairUsed":
                    actions.Add(checkPointLoads);
                    actions.Add(checkDeltaN);
                    actions.Add(checkC11);
                    actions.Add(checkC12);
                    actions.Add(checkE1);
                    actions.Add(checkE2);
                    actions.Add(checkRailpairDistance);
                    break;

                // Simple and complex input are validated differently: checkDeltaS only inspects
                // complex loads and checkDeltaN takes its simple-load branch for simple input, so
                // every load-related check reruns.
                case "Loads.LoadInputType":
                    actions.Add(checkDeltaS);
                    actions.Add(checkMaxShift);
                    actions.Add(checkShiftInterval);
                    actions.Add(checkDeadLoad);
                    actions.Add(checkLiveLoad);
                    actions.Add(checkLoadDistance);
                    actions.Add(checkPointLoads);
                    actions.Add(checkDeltaN);
                    break;

                case "Loads.SimpleLoad.Type":
                case "Loads.SimpleLoad.LoadDistance":
                    actions.Add(checkLoadDistance);
                    break;

                case "Loads.LoadType":
                    actions.Add(checkPointLoads);
                    break;

                // A bracket type change reruns the full list from getAllCheckings, because point
                // loads are only range-checked without brackets and the bracket checks depend on
                // the type.
                case "Common.BracketType":
                    foreach (var action in getAllCheckings()) actions.Add(action);
                    break;

                default:
                    // Prefix tests for collection and nested paths. They are independent ifs, so
                    // one path can match several and schedule a check more than once; for example
                    // Loads.Pointloads[0].Delta_N adds checkDeltaN both here and in the Delta_N
                    // test.
                    if (args.PropertyName.StartsWith("Loads.Pointloads"))
                    {
                        actions.Add(checkPointLoads);
                        actions.Add(checkDeltaS);
                        actions.Add(checkDeltaN);
                    }

                    if (args.PropertyName.StartsWith("Loads.SimpleLoad"))
                    {
                        actions.Add(checkPointLoads);
                        actions.Add(checkDeltaN);
                    }

                    // Contains rather than StartsWith, so any path naming Delta_N or Nkq, in
                    // either load list or the simple load, reruns the deltaN check.
                    if (args.PropertyName.Contains("Delta_N") || args.PropertyName.Contains("Nkq"))
                    {
                        actions.Add(checkDeltaN);
                    }

                    // Bracket paths are matched per check through IsMatchCollectionProperty
                    // against the sub-properties that check reads, so a change to one bracket
                    // field reruns only the checks that use it.
                    if (args.PropertyName.StartsWith("Brackets"))
                    {
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, nameof(IBracket.Distance), $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.BoltSpacing)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.NumberOfBolts)}"))
                        {
                            actions.Add(checkBoltsInRail);
                        }
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.BoltSpacing)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.Width)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.NumberOfBolts)}"))
                        {
                            actions.Add(checkBoltsInBracket);
                        }
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.WebSpacing)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.Width)}"))
                        {
                            actions.Add(checkBracketMinMaxWebSpacingFos);
                        }
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.BoltSpacing)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.Width)}"))
                        {
                            actions.Add(checkBracketMinWidth);
                        }
                        // Besides width and distance changes on any bracket, bolt spacing and bolt
                        // count of the first bracket alone rerun this check, because only the
                        // first bracket's minimum distance is computed from them.
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.Width)}", "Distance") || args.PropertyName == $"{nameof(Position.Brackets)}[0].{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.BoltSpacing)}.ValueSI" || args.PropertyName == $"{nameof(Position.Brackets)}[0].{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.NumberOfBolts)}")
                        {
                            actions.Add(checkBracketDistance);
                        }
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.BoltSpacing)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.Width)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.Height)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.DistanceBracketTopChannel)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.NumberOfBolts)}"))
                        {
                            actions.Add(checkBracketBoltEdgeDistances);
                        }
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometry.Thickness)}"))
                        {
                            actions.Add(checkBracketMinThickness);
                        }
                        // The distance to the top channel has a lower limit and an upper limit
                        // (height minus the edge margin), so both checks rerun.
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.DistanceBracketTopChannel)}"))
                        {
                            actions.Add(checkBracketMinDistanceTopChannelFos);
                            actions.Add(checkBracketDistanceBottomChannelFos);
                        }
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometryUpstand.Length)}", $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometryUpstand.FrontProtrusion)}"))
                        {
                            actions.Add(checkBracketMinLengthTos);
                        }
                        if (args.IsMatchCollectionProperty(nameof(Position.Brackets), true, $"{nameof(IBracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.DistanceBracketTopLoad)}.ValueSI"))
                        {
                            actions.Add(checkHorizontalLoadWithinBracketFos);
                        }
                    }
                    break;
            }
            // All scheduled checks run before the single change notification, so listeners see the
            // combined result.
            foreach (var action in actions) action();
            fireMessageListChanged();
        }

        /// <summary>
        /// Every check for a full revalidation, in a fixed order. The delegates are bound to this
        /// instance, so overrides of the virtual checks in a derived kernel are the ones that run.
        /// </summary>
        protected override IEnumerable<Action> getAllCheckings()
        {
            return new List<Action> {
                checkC11,
                checkC12,
                checkClampingLength,
                checkCommonCount,
                checkComponentThickness,
                checkConcreteCover,
                checkDeadLoad,
                checkDeltaS,
                checkE1,
                checkE2,
                checkFyk,
                checkLeverArm,
                checkLiveLoad,
                checkMaxShift,
                checkPointLoads,
                checkRailLength,
                checkAnchorArrangement,
                checkShiftInterval,
                checkLoadDistance,
                checkDeltaN,
                checkBoltsInRail,
                checkBoltsInBracket,
                checkBracketMinMaxWebSpacingFos,
                checkBracketMinWidth,
                checkBracketDistance,
                checkBracketBoltEdgeDistances,
                checkBracketMinThickness,
                checkBracketMinDistanceTopChannelFos,
                checkBracketMinLengthTos,
                checkBracketDistanceBottomChannelFos,
                checkHorizontalLoadWithinBracketFos,
                checkManualHnom,
                checkDesignCodeActiveState,
            };
        }

        /// <summary>
        /// Called, when <see cref="Rails"/> has changed.
        /// </summary>
        /// <param name="rails">New value of <see cref="Rails"/>.</param>
        protected virtual void OnRailsChanged(IEnumerable<IRail> rails)
        {
            // Without a position there is nothing to check, so a rail change before a position is
            // attached only updates the cache.
            if (Position != null)
            {
                // The rail-dependent checks: minimum thickness, the CMin-based edge distances,
                // anchor arrangement and load spacing all read values from the rails.
                foreach (var action in new[] {
                            checkComponentThickness,
                            checkC11, checkC12, checkE1, checkE2,
                            checkAnchorArrangement, checkRailpairDistance, checkDeltaS, checkLoadDistance })
                {
                    action();
                }

                // Announced once after the whole batch, as in OnPropertyChanged.
                fireMessageListChanged();
            }
        }

        /// <summary>
        /// Creates a floor break error message.
        /// </summary>
        protected string FloorBreakMessage(string valueName, double minValue, string symbol)
            => string.Format(EtaDResource.HasToBeAtLeast12Format, valueName, minValue, symbol);

        /// <summary>
        /// Creates a ceiling break error message.
        /// </summary>
        protected string CeilingBreakMessage(string valueName, double maxValue, string symbol)
            => string.Format(EtaDResource.HasToBeAtMost12Format, valueName, maxValue, symbol);

        /// <summary>
        /// Formats a resource string with the value shown in the given unit as argument 0 and the
        /// unit symbol as argument 1; ValidateLoadPoints uses it for its spacing messages.
        /// </summary>
        protected string format<MeasurementType>(string formatString, MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>> value, MeasurementUnit<MeasurementType> unit)
            where MeasurementType : MeasurementBase, new()
            => string.Format(formatString, value.ToString(unit), unit.Symbol);

        /// <summary>
        /// The generic overloads convert the limit into the passed unit before formatting, so a 15
        /// mm limit appears in that unit with its symbol; the double overloads print the number as
        /// given.
        /// </summary>
        protected string FloorBreakMessage<MeasurementType>(string valueName, MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>> minValue, MeasurementUnit<MeasurementType> unit)
            where MeasurementType : MeasurementBase, new()
            => string.Format(EtaDResource.HasToBeAtLeast12Format, valueName, minValue.ToString(unit), unit.Symbol);

        protected string CeilingBreakMessage<MeasurementType>(string valueName, MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>> maxValue, MeasurementUnit<MeasurementType> unit)
            where MeasurementType : MeasurementBase, new()
            => string.Format(EtaDResource.HasToBeAtMost12Format, valueName, maxValue.ToString(unit), unit.Symbol);

        #region snippets
        /// <summary>
        /// Checks if the current calculation kernel is inactive => Warning is created.
        /// </summary>
        protected void checkDesignCodeActiveState()
        {
            IDesignCode errorCalcKernel;
            // checkKernelActiveState reports through its out parameter the kernel that is
            // inactive, and its Name goes into the warning. The warning is removed as soon as the
            // design code is active again.
            if (checkKernelActiveState(this.DesignCode, out errorCalcKernel))
            {
                // if designcode is active, then remove the warning message
                Remove(EValidationMessageID.DesignCodeActive);
            }
            else
            {
                // if designcode is inactive, create the warning message
                Add(EValidationMessageType.Warning
                    , EValidationMessageID.DesignCodeActive
                    , string.Format(EtaDResource.CurrentCalculationCoreInactive, errorCalcKernel.Name));
            }

        }

        /// <summary>
        /// Checks the number of anchor positions
        /// </summary>
        protected virtual void checkCommonCount()
        {
            // Counts below 1 and above 10,000 raise separate warnings; the empty symbol leaves the
            // unit off the message. Example: a count of 0 adds the floor warning and clears the
            // ceiling warning.
            if (Position.Common.Count >= 1)
                Remove(EValidationMessageID.CommonCountFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.CommonCountFloorBreak, FloorBreakMessage(EtaDResource.NumberOfPositions, 1, ""));

            if (Position.Common.Count <= 10000)
                Remove(EValidationMessageID.CommonCountCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.CommonCountCeilingBreak, CeilingBreakMessage(EtaDResource.NumberOfPositions, 10000, ""));

        }

        /// <summary>
        /// Checks the concreteCoverBack
        /// </summary>
        protected virtual void checkConcreteCover()
        {
            // Both limits are fixed in millimetres and compared in millimetres; only the message
            // shows them in the main linear unit.
            var minValue = Linear.Create(15, Linear.mm);
            var maxValue = Linear.Create(1000, Linear.mm);

            if (Position.Geometry.ConcreteCoverBack[Linear.mm] >= minValue.Value(Linear.mm))
                Remove(EValidationMessageID.ConcreteCoverFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.ConcreteCoverFloorBreak, FloorBreakMessage(EtaDResource.ConcreteCover, minValue, MeasurementService.MainLinearUnit));

            if (Position.Geometry.ConcreteCoverBack[Linear.mm] <= maxValue.Value(Linear.mm))
                Remove(EValidationMessageID.ConcreteCoverCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.ConcreteCoverCeilingBreak, CeilingBreakMessage(EtaDResource.ConcreteCover, maxValue, MeasurementService.MainLinearUnit));

        }

        /// <summary>
        /// Checks the component thickness
        /// </summary>
        protected virtual void checkComponentThickness()
        {
            var minValue = Linear.Create(100, Linear.mm);
            // An infinite thickness lifts the ceiling to infinity as well, so infinity <= infinity
            // passes and no ceiling warning appears; every finite thickness is capped at 10,000
            // mm.
            var maxValue = Position.Geometry.ComponentThickness[Linear.mm] == double.PositiveInfinity ? Linear.Create(double.PositiveInfinity, Linear.mm) : Linear.Create(10000, Linear.mm);

            // Rails come from the provider, not the cached Rails property. With no rails the floor
            // stays at 100 mm.
            var rails = new List<IRail>(RailProvider.Rails);
            if (rails.Any())
                minValue = rails.Select(r => _valueService.ValidationValueProvider.GetMinimumComponentThickness(r, Position)).Min();

            if (Position.Geometry.ComponentThickness[Linear.mm] >= minValue.Value(Linear.mm))
                Remove(EValidationMessageID.ComponentThicknessFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.ComponentThicknessFloorBreak, FloorBreakMessage(EtaDResource.ComponentThickness, minValue, MeasurementService.MainLinearUnit));

            if (Position.Geometry.ComponentThickness[Linear.mm] <= maxValue.Value(Linear.mm))
                Remove(EValidationMessageID.ComponentThicknessCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.ComponentThicknessCeilingBreak, CeilingBreakMessage(EtaDResource.ComponentThickness, maxValue, MeasurementService.MainLinearUnit));
        }

        /// <summary>
        /// Checks the clampingLength
        /// </summary>
        protected virtual void checkClampingLength()
        {
            // A clamping length from 0 to 1,000 mm passes; messages use the bolt linear unit
            // rather than the main one.
            var minValue = Linear.Create(0, Linear.mm);
            var maxValue = Linear.Create(1000, Linear.mm);

            if (Position.Bolt.ClampingLength[Linear.mm] >= minValue.Value(Linear.mm))
                Remove(EValidationMessageID.ClampingLengthFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.ClampingLengthFloorBreak, FloorBreakMessage(EtaDResource.ClampingLength, minValue, MeasurementService.BoltLinearUnit));

            if (Position.Bolt.ClampingLength[Linear.mm] <= maxValue.Value(Linear.mm))
                Remove(EValidationMessageID.ClampingLengthCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.ClampingLengthCeilingBreak, CeilingBreakMessage(EtaDResource.ClampingLength, maxValue, MeasurementService.BoltLinearUnit));

        }

        /// <summary>
        /// Checks the lever arm
        /// </summary>
        protected virtual void checkLeverArm()
        {
            var minValue = Linear.Create(0, Linear.mm);
            var maxValue = Linear.Create(100, Linear.mm);

            // The lever arm only applies to stand-off fixing; otherwise both of its messages are
            // cleared and no range is tested.
            if (!Position.Bolt.IsStandOffFixing)
            {
                Remove(EValidationMessageID.LeverArmFloorBreak);
                Remove(EValidationMessageID.LeverArmCeilingBreak);
                return;
            }

            if (Position.Bolt.LeverArm[Linear.mm] >= minValue.Value(Linear.mm))
                Remove(EValidationMessageID.LeverArmFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.LeverArmFloorBreak, FloorBreakMessage(EtaDResource.LeverArmOnDistanceMounting, minValue, MeasurementService.BoltLinearUnit));

            if (Position.Bolt.LeverArm[Linear.mm] <= maxValue.Value(Linear.mm))
                Remove(EValidationMessageID.LeverArmCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.LeverArmCeilingBreak, CeilingBreakMessage(EtaDResource.LeverArmOnDistanceMounting, maxValue, MeasurementService.BoltLinearUnit));
        }

        /// <summary>
        /// Checks that the bracket bolts lie on the rail. A bracket's load point stands at the sum
        /// of the distances up to it from the rail start, and its bolts reach half the bolt group
        /// to each side. Example: distance 40 mm, 2 bolts at 100 mm put the first bolt at -10 mm.
        /// </summary>
        protected virtual void checkBoltsInRail()
        {
            // Positions and half bolt groups are compared in the main linear unit. Each of the two
            // tests collects every failing bracket into one message, reporting the limit per
            // bracket.
            var unit = MeasurementService.MainLinearUnit;
            // Sums Distance from the first bracket up to and including this one, so each Distance
            // is an offset from the previous bracket; the list is walked again for each bracket.
            double position(IBracket bracket) => Position.Brackets.Take(Position.Brackets.IndexOf(bracket) + 1).Sum(b => b.Distance[unit]);
            // Half the span between the outermost bolts. Example: 3 bolts at 100 mm give 100 mm; a
            // single bolt gives 0, so only a negative position fails.
            double halfBoltGroup(IBracket bracket) => bracket.Geometry.BoltSpacing[unit] * (bracket.Geometry.NumberOfBolts - 1) / 2;

            this.checkMinValueBracket(EValidationMessageID.BracketBoltOutOfRailMin, bracket => position(bracket) < halfBoltGroup(bracket), halfBoltGroup, "The Distance", unit);

            // The last allowed position leaves half the bolt group before the rail end. Example: a
            // 1000 mm rail with 3 bolts at 100 mm allows positions up to 900 mm.
            double maxValue(IBracket bracket) => Position.Rail.Length[unit] - halfBoltGroup(bracket);
            this.checkMaxValueBracket(EValidationMessageID.BracketBoltOutOfRailMax, bracket => position(bracket) > maxValue(bracket), maxValue, "The Distance", unit);
        }

        /// <summary>
        /// Checks the BoltsInBracket
        /// </summary>
        protected virtual void checkBoltsInBracket()
        {
            // With no brackets both messages are cleared and the loop is skipped.
            if (Position.Brackets.Count() == 0)
            {
                Remove(EValidationMessageID.BracketBoltOutOfBracketMin);
                Remove(EValidationMessageID.BracketBoltOutOfBracketMax);
                return;
            }
            // Both messages are cleared before the loop and re-added by any failing bracket, so
            // one failing bracket is enough to raise a message.
            Remove(EValidationMessageID.BracketBoltOutOfBracketMin);
            Remove(EValidationMessageID.BracketBoltOutOfBracketMax);
            foreach (var bracket in Position.Brackets)
            {
                // Bracket numbers in the messages are the 1-based positions in the list.
                var i = Position.Brackets.IndexOf(bracket);

                // The Total Width of the Bolts must be greater than the Diameter 
                var boltDiameter = double.IsNaN(Position.Bolt.Diameter[Linear.mm]) ? 1 : Position.Bolt.Diameter[Linear.mm] * 2;
                // The lower spacing limit is twice the bolt diameter, or 1 mm when the diameter is
                // NaN; the upper limit is this bracket width. A bracket with fewer than 2 bolts
                // passes both tests. Example: diameter 12 mm and spacing 20 mm on a two-bolt
                // bracket fail the lower test, because 20 is not greater than 24.
                var minValue = bracket.Geometry.Width[Linear.mm];

                // evaluate
                if (!(bracket.Geometry.BoltSpacing[Linear.mm] > boltDiameter || bracket.Geometry.NumberOfBolts < 2))
                    Add(EValidationMessageType.Warning, EValidationMessageID.BracketBoltOutOfBracketMin, string.Format(EtaDResource.ValidationKernelCore_checkBoltsInBracket_BracketBoltDistanceIsTooSmallBracket0, i + 1));

                // The spacing must stay below the bracket width. As above, any failing bracket
                // keeps the message.
                if (!(bracket.Geometry.BoltSpacing[Linear.mm] < minValue || bracket.Geometry.NumberOfBolts < 2))
                    Add(EValidationMessageType.Warning, EValidationMessageID.BracketBoltOutOfBracketMax, string.Format(EtaDResource.ValidationKernelCore_checkBoltsInBracket_BracketBoltDistanceIsGreaterThanBracketBracket0, i + 1));
            }
        }
         
        /// <summary>
        /// Checks the BracketDistance Front End Double Console Fixture type
        /// </summary>
        protected virtual void checkBracketMinMaxWebSpacingFos()
        {
            // Only FOS brackets are tested; their web spacing must lie between the bracket
            // thickness and the bracket width. The && short-circuit keeps the cast to
            // IBracketGeometryFrontEnd from running for other bracket types.
            var unit = MeasurementService.MainLinearUnit;

            double minValue(IBracket bracket) => bracket.Geometry.Thickness[unit];
            this.checkMinValueBracket(EValidationMessageID.BracketFlagOutOfBracketMin, bracket => bracket.Type == EFixture.FOS && ((IBracketGeometryFrontEnd)bracket.Geometry).WebSpacing[unit] < minValue(bracket), minValue, Bracket.TheWebSpacing, unit);

            double maxValue(IBracket bracket) => bracket.Geometry.Width[unit];
            this.checkMaxValueBracket(EValidationMessageID.BracketFlagOutOfBracketMax, bracket => bracket.Type == EFixture.FOS && ((IBracketGeometryFrontEnd)bracket.Geometry).WebSpacing[unit] > maxValue(bracket), maxValue, Bracket.TheWebSpacing, unit);
        }

        /// <summary>
        /// Checks the BracketMinWidth
        /// </summary>
        protected virtual void checkBracketMinWidth()
        {
            var unit = MeasurementService.MainLinearUnit;

            // Minimum width is the edge margin on both sides plus one bolt spacing when there are
            // two or more bolts. Example: 2 bolts at 60 mm need 20 + 20 + 60 = 100 mm; a single
            // bolt needs 40 mm.
            double minValue(IBracket bracket) => _boltEdgeDistance.Value(unit) * 2 + (bracket.Geometry.NumberOfBolts > 1 ? bracket.Geometry.BoltSpacing[unit] : 0);
            this.checkMinValueBracket(EValidationMessageID.BracketMinWidth, bracket => bracket.Geometry.Width[unit] < minValue(bracket), minValue, Bracket.TheWidth, unit);
        }

        /// <summary>
        /// Checks the BracketMinheight
        /// </summary>
        protected virtual void checkBracketMinHeight()
        {

        }

        /// <summary>
        /// Checks the BracketMinThickness
        /// </summary>
        protected virtual void checkBracketMinThickness()
        {
            var unit = MeasurementService.MainLinearUnit;

            // A fixed floor of 2.9999 mm, converted to the main unit, applies to every bracket
            // type.
            double minValue(IBracket bracket) => Linear.Create(2.9999, Linear.mm).Value(unit);
            this.checkMinValueBracket(EValidationMessageID.BracketMinThickness, bracket => bracket.Geometry.Thickness[unit] < minValue(bracket), minValue, Bracket.TheThickness, unit);
        }

        /// <summary>
        /// Check the minimum distance between bracket top and channel
        /// </summary>
        protected virtual void checkBracketMinDistanceTopChannelFos()
        {
            var unit = MeasurementService.MainLinearUnit;

            // The floor is the larger of 24.9999 mm and half of the smallest Bch among the
            // provider's rails; without rails only the 24.9999 mm floor remains. Example: a
            // smallest Bch of 60 mm gives 30 mm.
            double minValue(IBracket bracket)
            {
                double lowerLimit = Linear.Create(24.9999, Linear.mm).Value(unit);
                double minBch = RailProvider.Rails.Count() > 0 ? RailProvider.Rails.Min(r => r.Properties.Bch.Value(unit)) : 0;

                return Math.Max(lowerLimit, minBch / 2);
            }
            // FOS brackets only; the floor is recomputed for each bracket although it does not
            // depend on the bracket.
            this.checkMinValueBracket(EValidationMessageID.BracketMinDistanceTopChannelFos, bracket => bracket.Type == EFixture.FOS && ((IBracketGeometryFrontEnd)bracket.Geometry).DistanceBracketTopChannel[unit] < minValue(bracket), minValue, Bracket.TheDistanceBetweenBracketTopToChannel, unit);
        }

        /// <summary>
        /// Check the Bracket Distance
        /// </summary>
        protected virtual void checkBracketDistance()
        {
            var unit = MeasurementService.MainLinearUnit;
            // Minimum Distance per bracket, taken from its own geometry and, after the first
            // bracket, also from the previous bracket's width.
            double minValue(IBracket bracket)
            {
                var width = bracket.Geometry.Width[unit];
                var index = Position.Brackets.IndexOf(bracket);
                var distance = width / 2;
                var numberOfBolts = bracket.Geometry.NumberOfBolts;
                var boltSpacing = bracket.Geometry.BoltSpacing[unit];

                // The first bracket's minimum is the width left beside its bolt group on one side.
                // Example: width 100 mm with 2 bolts at 60 mm gives (100 - 60) / 2 = 20 mm.
                if (index == 0)
                {
                    distance = (width - (boltSpacing  * (numberOfBolts - 1))) / 2;
                }
                else
                {
                    // A later bracket's distance must cover half of its own width and half of the
                    // previous width. Example: width 100 mm after a bracket of 80 mm needs 50 + 40
                    // = 90 mm.
                    var previousBracket = (IBracket)(Position.Brackets[index - 1]);
                    distance += previousBracket.Geometry.Width[unit] / 2;
                }
                return distance;
            }
            this.checkMinValueBracket(EValidationMessageID.BracketMinDistance, bracket => bracket.Distance[unit] < minValue(bracket), minValue, "The Distance", unit);
        }

        /// <summary>
        /// Check the Bracket Bolt to Edge distance
        /// </summary>
        protected virtual void checkBracketBoltEdgeDistances()
        {
            // With no brackets both messages are cleared and nothing else runs.
            var brackets = Position.Brackets;
            if (Position.Brackets.Count() == 0)
            {
                Remove(EValidationMessageID.BracketBoltDistanceHorizontal);
                Remove(EValidationMessageID.BracketBoltDistanceVertical);
                return;
            }
            var unitWidth = MeasurementService.MainLinearUnit;
            // Cleared before the loop and re-added by any failing bracket, as in
            // checkBoltsInBracket. These comparisons work in millimetres, not the main unit.
            Remove(EValidationMessageID.BracketBoltDistanceHorizontal);
            Remove(EValidationMessageID.BracketBoltDistanceVertical);
            foreach (var bracket in brackets)
            {

                var i = brackets.IndexOf(bracket);
                // Needed width is the span of the bolt group plus the 20 mm margin on both sides.
                // Example: 3 bolts at 50 mm need 100 + 40 = 140 mm.
                var neededWidth = bracket.Geometry.BoltSpacing[Linear.mm] * (bracket.Geometry.NumberOfBolts - 1) + 2 * _boltEdgeDistance.Value(Linear.mm);
                // For two or more bolts, the spacing must also exceed the 20 mm edge distance. As
                // in the other per-bracket loops, any failing bracket keeps the message.
                if (!(bracket.Geometry.Width[Linear.mm] >= neededWidth &&
                        (bracket.Geometry.NumberOfBolts < 2 ||
                        bracket.Geometry.BoltSpacing[Linear.mm] > _boltEdgeDistance.Value(Linear.mm))))
                {
                    Add(EValidationMessageType.Warning, EValidationMessageID.BracketBoltDistanceHorizontal, string.Format(EtaDResource.ValidationKernelCore_checkBracketBoltEdgeDistances_BracketBoltDistanceShouldBeMin1MmBetweenBracketsAndToBracketEdgeBracket0, i + 1, _boltEdgeDistance.Value(Linear.mm)));
                }

                var neededHeight = bracket.Geometry.Height[Linear.mm] + 2 * _boltEdgeDistance.Value(Linear.mm);
                if (!(bracket.Geometry.Height[Linear.mm] >= neededHeight ||
                        ((IBracketGeometryFrontEnd)bracket.Geometry).DistanceBracketTopChannel[Linear.mm] > _boltEdgeDistance.Value(Linear.mm)))
                {
                    Add(EValidationMessageType.Warning, EValidationMessageID.BracketBoltDistanceVertical, string.Format(EtaDResource.ValidationKernelCore_checkBracketBoltEdgeDistances_BracketBoltDistanceShouldBeMin1MmToBracketEdgeBracket0, i + 1, _boltEdgeDistance.Value(Linear.mm)));
                }
            }
        }

        /// <summary>
        /// Check the maximum distance between bracket top and channel
        /// </summary>
        protected virtual void checkBracketDistanceBottomChannelFos()
        {
            var unit = MeasurementService.MainLinearUnit;

            // FOS brackets only: the distance to the top channel may be at most the bracket height
            // minus the 20 mm margin. Example: a height of 150 mm allows at most 130 mm.
            double maxValue(IBracket bracket) => bracket.Geometry.Height[unit] - _boltEdgeDistance.Value(unit);
            checkMaxValueBracket(EValidationMessageID.BracketDistanceTopChannelMax, bracket => bracket.Type == EFixture.FOS && ((IBracketGeometryFrontEnd)bracket.Geometry).DistanceBracketTopChannel[unit] > maxValue(bracket), maxValue, Bracket.TheDistanceBetweenBracketTopToChannel, unit);
        }

        /// <summary>
        /// Check the Bracket Upstand DistanceTopLoad
        /// </summary>
        protected virtual void checkHorizontalLoadWithinBracketFos()
        {
            var unit = MeasurementService.MainLinearUnit;

            // FOS brackets only: the top-load distance must keep the 20 mm margin from both ends
            // of the bracket height, checked as two independent messages. Example: a height of 200
            // mm allows 20 to 180 mm.
            double minValue(IBracket bracket) => _boltEdgeDistance.Value(unit);
            this.checkMinValueBracket(EValidationMessageID.BracketMinDistanceTopLoad, bracket => bracket.Type == EFixture.FOS && ((IBracketGeometryFrontEnd)bracket.Geometry).DistanceBracketTopLoad[unit] < minValue(bracket), minValue, Bracket.BracketDistanceTopLoad, unit);

            double maxValue(IBracket bracket) => bracket.Geometry.Height[unit] - _boltEdgeDistance.Value(unit);
            this.checkMaxValueBracket(EValidationMessageID.BracketMaxDistanceTopLoad, bracket => bracket.Type == EFixture.FOS && ((IBracketGeometryFrontEnd)bracket.Geometry).DistanceBracketTopLoad[unit] > maxValue(bracket), maxValue, Bracket.BracketDistanceTopLoad, unit);
        }

        /// <summary>
        /// Check the Bracket minimum TOS length
        /// </summary>
        protected virtual void checkBracketMinLengthTos()
        {
            var unit = MeasurementService.MainLinearUnit;
            
            // Minimum TOS length is c11 plus the front protrusion plus the 20 mm margin. Example:
            // c11 of 100 mm and a protrusion of 30 mm need 150 mm. All three TOS variants are
            // tested, and the cast to IBracketGeometryUpstand is only reached for them.
            double minValue(IBracket bracket) => Position.Geometry.c11[unit] + ((IBracketGeometryUpstand)bracket.Geometry).FrontProtrusion[unit] + _boltEdgeDistance.Value(unit);
            this.checkMinValueBracket(EValidationMessageID.BracketMinLengthTos, bracket => (bracket.Type == EFixture.TOS || bracket.Type == EFixture.TOS_Top || bracket.Type == EFixture.TOS_Bottom) && ((IBracketGeometryUpstand)bracket.Geometry).Length[unit] < minValue(bracket), minValue, Bracket.TheLength, unit);
        }

        /// <summary>
        /// Generic method check the minimum value of all brackets.
        /// </summary>
        /// <param name="id">The message id.</param>
        /// <param name="errorCondition">A method that evaluates if the value of the bracket that the method accepts as parameter is within the valid boundaries.</param>
        /// <param name="minValueProvider">The method that returns the minimum allowed value that the bracket accepts a parameter.</param>
        /// <param name="valueName">The name of the value which is evaluated. This parameter is optional and will be included in the message text.</param>
        protected void checkMinValueBracket(EValidationMessageID id, Func<IBracket, bool> errorCondition, Func<IBracket,double> minValueProvider, string valueName, MeasurementUnit unit, EValidationMessageType messageType = EValidationMessageType.Warning)
        {
            // Where is lazy: Count and ToList below each enumerate it, so errorCondition and
            // minValueProvider run again on each enumeration. Bracket numbers are 1-based, found
            // through IndexOf.
            var allBracketsWithError = Position.Brackets.Where(bracket => errorCondition(bracket)).Select(bracket => new { BracketNumber=Position.Brackets.IndexOf(bracket)+1, MinValue=minValueProvider(bracket)} );
            // With no failing bracket the message is removed; otherwise one message lists every
            // failing bracket, so the ID covers the whole bracket list.
            if (allBracketsWithError.Count() == 0)
            {
                Remove(id);
                return;
            }

            /*
             { #=1; Min=<min value> [<unit symbol>] } 
             */
            var message = string.Format("{0}: {1}", string.Format(Bracket.ValueOfTheFollowingBracketsIsToSmall_Format, valueName), string.Join("; ", allBracketsWithError.ToList().ConvertAll(b => unit != null ? string.Format("{{ #={0}; Min={1} {2} }}", b.BracketNumber,$"{((IMeasurementFormatProvider)MeasurementService).RoundAndFormat(b.MinValue, unit)}", unit.Symbol) : string.Format("{{ #={0}; Min={1} }}", b.BracketNumber, b.MinValue))));

            // The text joins the resource sentence with one entry per failing bracket, separated
            // by semicolons. With a unit, each limit is rounded and formatted by the measurement
            // service and followed by the unit symbol; without a unit the raw double is printed.
            Add(messageType, id, message);
        }

        /// <summary>
        /// Generic method check the maximum value of all brackets.
        /// </summary>
        /// <param name="id">The message id.</param>
        /// <param name="errorCondition">A method that evaluates if the value of the bracket that the method accepts as parameter is within the valid boundaries.</param>
        /// <param name="maxValueProvider">The method that returns the maximum allowed value that the bracket accepts a parameter.</param>
        /// <param name="valueName">The name of the value which is evaluated. This parameter is optional and will be included in the message text.</param>
        protected void checkMaxValueBracket(EValidationMessageID id, Func<IBracket, bool> errorCondition, Func<IBracket, double> maxValueProvider, string valueName, MeasurementUnit unit, EValidationMessageType messageType = EValidationMessageType.Warning)
        {
            // Mirror of checkMinValueBracket for upper limits: the same lazy enumeration and one
            // message per ID, with Max entries and the too-large resource sentence.
            var allBracketsWithError = Position.Brackets.Where(bracket => errorCondition(bracket)).Select(bracket => new { BracketNumber = Position.Brackets.IndexOf(bracket) + 1, MaxValue = maxValueProvider(bracket) });
            if (allBracketsWithError.Count() == 0)
            {
                Remove(id);
                return;
            }

            /*
             { #=1; Max=<max value>[<unit symbol>] } 
             */
            var message = string.Format("{0}: {1}", string.Format(Bracket.ValueOfTheFollowingBracketsIsTooLarge, valueName), string.Join("; ", allBracketsWithError.ToList().ConvertAll(b => unit != null ? string.Format("{{ #={0}; Max={1} {2} }}", b.BracketNumber, $"{((IMeasurementFormatProvider)MeasurementService).RoundAndFormat(b.MaxValue, unit)}", unit.Symbol) : string.Format("{{ #={0}; Max={1} }}", b.BracketNumber, b.MaxValue))));

            Add(messageType, id, message);
        }

        /// <summary>
        /// Checks the c11
        /// </summary>
        protected virtual void checkC11()
        {
            // The 40 mm floor only holds until the rails supply CMin; the 10,000 mm ceiling is
            // fixed.
            var minValue = Linear.Create(40, Linear.mm);
            var maxValue = Linear.Create(10000, Linear.mm);

            // With the c11 edge switched off, both messages are removed instead of tested.
            if (Position.Geometry.EdgeC11)
            {
                // CMin of the first rail from the provider replaces the floor when a profile is
                // named and a rail exists. Example: CMin 60 mm raises the floor from 40 mm to 60
                // mm, while CMin 30 mm lowers it to 30 mm.
                if (Position.Rail.Profil.Length > 0)
                {
                    var rails = new List<IRail>(RailProvider.Rails);
                    var firstRail = rails.Count > 0 ? rails[0] : null;
                    if (firstRail != null)
                        minValue.Value(Linear.mm, firstRail.Properties.CMin.Value(Linear.mm));
                }

                if (Position.Geometry.c11[Linear.mm] >= minValue.Value(Linear.mm))
                    Remove(EValidationMessageID.C11FloorBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.C11FloorBreak, FloorBreakMessage(EtaDResource.EdgeDistanceInLoadDirection, minValue, MeasurementService.MainLinearUnit));

                if (Position.Geometry.c11[Linear.mm] <= maxValue.Value(Linear.mm))
                    Remove(EValidationMessageID.C11CeilingBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.C11CeilingBreak, CeilingBreakMessage(EtaDResource.EdgeDistanceInLoadDirection, maxValue, MeasurementService.MainLinearUnit));
            }
            else
            {
                Remove(EValidationMessageID.C11FloorBreak);
                Remove(EValidationMessageID.C11CeilingBreak);
            }

        }

        /// <summary>
        /// Checks the c12
        /// </summary>
        protected virtual void checkC12()
        {
            // Same procedure as checkC11 for c12, with its own edge flag and message IDs; the
            // floor comes from the same first-rail CMin.
            var minValue = Linear.Create(40, Linear.mm);
            var maxValue = Linear.Create(10000, Linear.mm);

            if (Position.Geometry.EdgeC12)
            {
                if (Position.Rail.Profil.Length > 0)
                {
                    var rails = new List<IRail>(RailProvider.Rails);
                    var firstRail = rails.Count > 0 ? rails[0] : null;
                    if (firstRail != null)
                        minValue.Value(Linear.mm, firstRail.Properties.CMin.Value(Linear.mm));
                }
                if (Position.Geometry.c12[Linear.mm] >= minValue.Value(Linear.mm))
                    Remove(EValidationMessageID.C12FloorBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.C12FloorBreak, FloorBreakMessage(EtaDResource.EdgeDistanceTowardsLoadDirection, minValue, MeasurementService.MainLinearUnit));

                if (Position.Geometry.c12[Linear.mm] <= maxValue.Value(Linear.mm))
                    Remove(EValidationMessageID.C12CeilingBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.C12CeilingBreak, CeilingBreakMessage(EtaDResource.EdgeDistanceTowardsLoadDirection, maxValue, MeasurementService.MainLinearUnit));
            }
            else
            {
                Remove(EValidationMessageID.C12FloorBreak);
                Remove(EValidationMessageID.C12CeilingBreak);
            }
        }

        /// <summary>
        /// Checks the E1
        /// </summary>
        protected virtual void checkE1()
        {
            // Sidewise distances start from a 15 mm floor with the same 10,000 mm ceiling as c11.
            var minValue = Linear.Create(15, Linear.mm);
            var maxValue = Linear.Create(10000, Linear.mm);

            if (Position.Geometry.EdgeE1)
            {
                if (Position.Rail.Profil.Length > 0)
                {
                    var rails = new List<IRail>(RailProvider.Rails);
                    var firstRail = rails.Count > 0 ? rails[0] : null;
                    if (firstRail != null)
                    {
                        // The floor becomes CMin minus the x coordinate of the first rail's first
                        // anchor. Example: CMin 60 mm with the first anchor at 25 mm gives a floor
                        // of 35 mm. Anchors[0] requires that rail to have at least one anchor.
                        minValue.Value(Linear.mm, firstRail.Properties.CMin.Value(Linear.mm) - firstRail.Anchors[0].x.Value(Linear.mm));
                    }

                }

                if (Position.Geometry.e1[Linear.mm] >= minValue.Value(Linear.mm))
                    Remove(EValidationMessageID.E1FloorBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.E1FloorBreak, FloorBreakMessage(EtaDResource.SidewiseEdgeDistanceLEFT, minValue, MeasurementService.MainLinearUnit));

                if (Position.Geometry.e1[Linear.mm] <= maxValue.Value(Linear.mm))
                    Remove(EValidationMessageID.E1CeilingBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.E1CeilingBreak, CeilingBreakMessage(EtaDResource.SidewiseEdgeDistanceLEFT, maxValue, MeasurementService.MainLinearUnit));
            }
            else
            {
                Remove(EValidationMessageID.E1FloorBreak);
                Remove(EValidationMessageID.E1CeilingBreak);
            }
        }

        /// <summary>
        /// Checks the E2
        /// </summary>
        protected virtual void checkE2()
        {
            // Mirror of checkE1 for e2, using the same first-rail floor with the EdgeE2 flag and
            // the E2 message IDs.
            var minValue = Linear.Create(15, Linear.mm);
            var maxValue = Linear.Create(10000, Linear.mm);

            if (Position.Geometry.EdgeE2)
            {
                if (Position.Rail.Profil.Length > 0)
                {
                    var rails = new List<IRail>(RailProvider.Rails);
                    var firstRail = rails.Count > 0 ? rails[0] : null;
                    if (firstRail != null)
                    {
                        minValue.Value(Linear.mm, firstRail.Properties.CMin.Value(Linear.mm) - firstRail.Anchors[0].x.Value(Linear.mm));
                    }
                }

                if (Position.Geometry.e2[Linear.mm] >= minValue.Value(Linear.mm))
                    Remove(EValidationMessageID.E2FloorBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.E2FloorBreak, FloorBreakMessage(EtaDResource.SidewideEdgeDistanceRIGHT, minValue, MeasurementService.MainLinearUnit));

                if (Position.Geometry.e2[Linear.mm] <= maxValue.Value(Linear.mm))
                    Remove(EValidationMessageID.E2CeilingBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.E2CeilingBreak, CeilingBreakMessage(EtaDResource.SidewideEdgeDistanceRIGHT, maxValue, MeasurementService.MainLinearUnit));
            }
            else
            {
                Remove(EValidationMessageID.E2FloorBreak);
                Remove(EValidationMessageID.E2CeilingBreak);
            }
        }

        /// <summary>
        /// Checks the Railpair Distance
        /// </summary>
        protected virtual void checkRailpairDistance() { }

        /// <summary>
        /// Checks the MaxShift
        /// </summary>
        protected virtual void checkMaxShift()
        {
            // The maximum load movement must lie between 0 and 10,000 mm.
            var minValue = Linear.Create(0, Linear.mm);
            var maxValue = Linear.Create(10000, Linear.mm);

            if (Position.Loads.LoadCorridor.maxLoadMovement[Linear.mm] >= minValue.Value(Linear.mm))
                Remove(EValidationMessageID.MaxShiftFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.MaxShiftFloorBreak, FloorBreakMessage(EtaDResource.LoadCorridorMaxLateralMovement, minValue, MeasurementService.MainLinearUnit));

            if (Position.Loads.LoadCorridor.maxLoadMovement[Linear.mm] <= maxValue.Value(Linear.mm))
                Remove(EValidationMessageID.MaxShiftCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.MaxShiftCeilingBreak, CeilingBreakMessage(EtaDResource.LoadCorridorMaxLateralMovement, maxValue, MeasurementService.MainLinearUnit));
        }

        /// <summary>
        /// Checks the ShiftInterval
        /// </summary>
        protected virtual void checkShiftInterval()
        {
            var minValue = Linear.Create(0, Linear.mm);
            var maxValue = Linear.Create(10000, Linear.mm);

            if (Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] >= minValue.Value(Linear.mm))
                Remove(EValidationMessageID.ShiftIntervalFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.ShiftIntervalFloorBreak, FloorBreakMessage(EtaDResource.LoadCorridorStepWidthOfLoadMovement, minValue, MeasurementService.MainLinearUnit));

            if (Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] <= maxValue.Value(Linear.mm))
                Remove(EValidationMessageID.ShiftIntervalCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.ShiftIntervalCeilingBreak, CeilingBreakMessage(EtaDResource.LoadCorridorStepWidthOfLoadMovement, maxValue, MeasurementService.MainLinearUnit));

            // Besides its own range, the step width is compared with the maximum movement and only
            // raises a note. Example: a step of 50 mm with a maximum of 40 mm adds the note; equal
            // values clear it.
            if (Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] > Position.Loads.LoadCorridor.maxLoadMovement[Linear.mm])
                Add(EValidationMessageType.Note, EValidationMessageID.ShiftIntervalGreaterMaxShift, EtaDResource.LoadCorridorShiftIntervalShouldBeEqualToOrLessThanMaxShift);
            else
                Remove(EValidationMessageID.ShiftIntervalGreaterMaxShift);
        }

        /// <summary>
        /// Checks the Pointloads
        /// </summary>
        protected virtual void checkPointLoads()
        {
            // Point loads are only range-checked when no bracket is used; with any bracket type
            // both messages are cleared and the method returns.
            if (Position.Common.BracketType != EFixture.None)
            {
                Remove(EValidationMessageID.PointLoadFloorBreak);
                Remove(EValidationMessageID.PointLoadCeilingBreak);
                return;

            }
            // Only EFixture.None reaches this line, so the floor is 0 kN; the ceiling is 1,000 kN.
            var minValue = Pointload.Create(Position.Common.BracketType == EFixture.None ? 0 : -1000, Pointload.kN);
            var maxValue = Pointload.Create(1000, Pointload.kN);

            // Both messages are cleared first and re-added by any load out of range, so one
            // failing load is enough to raise a message.
            Remove(EValidationMessageID.PointLoadFloorBreak);
            Remove(EValidationMessageID.PointLoadCeilingBreak);
            
            // Complex input checks each point load by the selected load type; load types other
            // than design and characteristic add nothing.
            if (Position.Loads.LoadInputType == ELoadInputType.Complex)
            {

                if (Position.Loads.LoadType == ELoadType.design)
                {
                   foreach (var load in Position.Loads.Pointloads)
                        checkDesignLoad(load, minValue, maxValue);
                }
                else if (Position.Loads.LoadType==ELoadType.characteristic)
                {
                    // Cast requires every point load to implement ICharacteristicLoad; it throws
                    // InvalidCastException on the first one that does not.
                    foreach (var load in Position.Loads.Pointloads.Cast<ICharacteristicLoad>())
                        checkCharacteristicLoad(load, minValue, maxValue);
                }

                // Rail pair loads are dispatched by their runtime type, so design and
                // characteristic loads can be mixed in that list.
                if (Position.Geometry.RailPairUsed)
                    foreach (var load in Position.Loads.PointloadsRailPair)
                    {
                        if(load is ICharacteristicLoad)
                        {
                            checkCharacteristicLoad(load as ICharacteristicLoad, minValue, maxValue);
                        }   else
                        {
                            checkDesignLoad(load, minValue, maxValue);
                        }
                    }
            }
            else if (Position.Loads.LoadInputType == ELoadInputType.Simple)
            {
                // Simple input checks the single SimpleLoad, passed as a design or a
                // characteristic load according to the load type.
                if (Position.Loads.LoadType == ELoadType.design)
                {
                    checkDesignLoad(Position.Loads.SimpleLoad, minValue, maxValue);
                }
                else if (Position.Loads.LoadType == ELoadType.characteristic)
                {
                    checkCharacteristicLoad(Position.Loads.SimpleLoad, minValue, maxValue);
                }
            }
        }

        protected virtual void checkDesignLoad(IDesignLoad load, Pointload minValue, Pointload maxValue)
        {
            // Any one of Nd, Nxd and Vd out of range raises the message; all three share one floor
            // and one ceiling, compared in kN. Example: a Vd of -1 kN against the 0 kN floor adds
            // the floor warning.
            if (load.Nd[Pointload.kN] < minValue.Value(Pointload.kN) || load.Nxd[Pointload.kN] < minValue.Value(Pointload.kN) || load.Vd[Pointload.kN] < minValue.Value(Pointload.kN))
                Add(EValidationMessageType.Warning, EValidationMessageID.PointLoadFloorBreak, FloorBreakMessage(EtaDResource.Pointload, minValue, MeasurementService.MainPointloadUnit));

            if (load.Nd[Pointload.kN] > maxValue.Value(Pointload.kN) || load.Nxd[Pointload.kN] > maxValue.Value(Pointload.kN) || load.Vd[Pointload.kN] > maxValue.Value(Pointload.kN))
                Add(EValidationMessageType.Warning, EValidationMessageID.PointLoadCeilingBreak, CeilingBreakMessage(EtaDResource.Pointload, maxValue, MeasurementService.MainPointloadUnit));
        }

        protected virtual void checkCharacteristicLoad(ICharacteristicLoad load, Pointload minValue, Pointload maxValue)
        {
            // The six characteristic components, Nkg through Vkq, are each compared with the same
            // floor and ceiling; one component out of range is enough.
            if (load.Nkg[Pointload.kN] < minValue.Value(Pointload.kN) || load.Nkq[Pointload.kN] < minValue.Value(Pointload.kN) || load.Nxkg[Pointload.kN] < minValue.Value(Pointload.kN) || load.Nxkq[Pointload.kN] < minValue.Value(Pointload.kN) || load.Vkg[Pointload.kN] < minValue.Value(Pointload.kN) ||  load.Vkq[Pointload.kN] < minValue.Value(Pointload.kN) )
                Add(EValidationMessageType.Warning, EValidationMessageID.PointLoadFloorBreak, FloorBreakMessage(EtaDResource.Pointload, minValue, MeasurementService.MainPointloadUnit));

            if (load.Nkg[Pointload.kN] > maxValue.Value(Pointload.kN) || load.Nkq[Pointload.kN] > maxValue.Value(Pointload.kN) || load.Nxkg[Pointload.kN] > maxValue.Value(Pointload.kN) || load.Nxkq[Pointload.kN] > maxValue.Value(Pointload.kN) || load.Vkg[Pointload.kN] > maxValue.Value(Pointload.kN) || load.Vkq[Pointload.kN] > maxValue.Value(Pointload.kN))
                    Add(EValidationMessageType.Warning, EValidationMessageID.PointLoadCeilingBreak, CeilingBreakMessage(EtaDResource.Pointload, maxValue, MeasurementService.MainPointloadUnit));
        }

        /// <summary>
        /// Checks the DeadLoad
        /// </summary>
        protected virtual void checkDeadLoad()
        {
            // The factor must lie between 0 and 10 to avoid the two warnings, and a value below 1
            // adds a separate note. Example: 0.9 adds only the note; -0.5 adds the floor warning
            // and the note.
            if (Position.Loads.DeadLoadFactor >= 0)
                Remove(EValidationMessageID.DeadLoadFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.DeadLoadFloorBreak, FloorBreakMessage(EtaDResource.PartialSafetyFactorForPermanentLoad, 0, ""));

            if (Position.Loads.DeadLoadFactor <= 10)
                Remove(EValidationMessageID.DeadLoadCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.DeadLoadCeilingBreak, CeilingBreakMessage(EtaDResource.PartialSafetyFactorForPermanentLoad, 10, ""));

            if (Position.Loads.DeadLoadFactor < 1)
                Add(EValidationMessageType.Note, EValidationMessageID.DeadLoadLessThan1, EtaDResource.PartialSafetyFactorForPermanentLoadLessThan100);
            else
                Remove(EValidationMessageID.DeadLoadLessThan1);
        }

        /// <summary>
        /// Checks the LiveLoad
        /// </summary>
        protected virtual void checkLiveLoad()
        {
            // Same limits and note threshold as checkDeadLoad, applied to the live load factor.
            if (Position.Loads.LiveLoadFactor >= 0)
                Remove(EValidationMessageID.LiveLoadFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.LiveLoadFloorBreak, FloorBreakMessage(EtaDResource.PartialSafetyFactorForVariableLoad, 0, ""));

            if (Position.Loads.LiveLoadFactor <= 10)
                Remove(EValidationMessageID.LiveLoadCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.LiveLoadCeilingBreak, CeilingBreakMessage(EtaDResource.PartialSafetyFactorForVariableLoad, 10, ""));


            if (Position.Loads.LiveLoadFactor < 1)
                Add(EValidationMessageType.Note, EValidationMessageID.LiveLoadLessThan1, EtaDResource.PartialSafetyFactorForVariableLoadLessThan100);
            else
                Remove(EValidationMessageID.LiveLoadLessThan1);
        }

        /// <summary>
        /// Checks the DeltaS
        /// </summary>
        protected virtual void checkDeltaS()
        {
            // All four spacing messages are cleared and then rebuilt from ValidateLoadPoints, so a
            // message only stays if the current loads raise it again. For simple input the helper
            // returns nothing and all four stay cleared.
            Remove(EValidationMessageID.DeltaSFloorBreakStart);
            Remove(EValidationMessageID.DeltaSFloorBreak);
            Remove(EValidationMessageID.DeltaSCeilingBreak);
            Remove(EValidationMessageID.DeltaSGreaterRailLength);

            // Validate the load points
            foreach (var message in ValidateLoadPoints(Position.Loads.Pointloads, Position.Loads.LoadInputType).Values)
                Add(message.Type, (EValidationMessageID)message.ID, message.Message);

            // Validate the railpair load points;
            if (Position.Geometry.RailPairUsed)
                foreach (var message in ValidateLoadPoints(Position.Loads.PointloadsRailPair, Position.Loads.LoadInputType).Values)
                    Add(message.Type, (EValidationMessageID)message.ID, message.Message);

        }
        
        /// <summary>
        /// Builds the spacing messages for one load list without touching the shared message list;
        /// the dictionary holds at most one message per ID. Each load's s is treated as its offset
        /// from the previous load, so the running sum gives its position on the rail.
        /// </summary>
        private Dictionary<EValidationMessageID, IValidationMessage> ValidateLoadPoints(IList<IDesignLoad> loads, ELoadInputType loadInputType = ELoadInputType.Complex)
        {
            var messages = new Dictionary<EValidationMessageID, IValidationMessage>();
            Linear minValue = null;
            Linear maxValue = null;
            var firstAnchorX = 0.0;
            var lastAnchorX = 0.0;

            // Recomputed for every load. The floor becomes the smallest first-anchor x over all
            // rails that have anchors, or 25 mm when that is 0; the ceiling becomes the largest
            // last-anchor x, or 0 when no rail has anchors.
            Action calculateMinMax = () =>
            {
                minValue = Linear.Create(30, Linear.mm);
                maxValue = Linear.Create(10000, Linear.mm);
                // FirstOrDefault yields 0 when no rail has anchors.
                firstAnchorX = RailProvider.Rails
                                                .Where(rail => rail != null)
                                                .Where(rail => rail.Anchors != null && rail.Anchors.Count > 0)
                                                .OrderBy(rail => rail.Anchors.First().x.Value(Linear.mm))
                                                .Select(rail => rail.Anchors.First().x.Value(Linear.mm)).FirstOrDefault();

                lastAnchorX = RailProvider.Rails
                                                .Where(rail => rail != null)
                                                .Where(rail => rail.Anchors != null && rail.Anchors.Count > 0)
                                                .OrderByDescending(rail => rail.Anchors.Last().x.Value(Linear.mm))
                                                .Select(rail => rail.Anchors.Last().x.Value(Linear.mm))
                                                .FirstOrDefault();

                minValue.Value(Linear.mm, firstAnchorX);
                // A zero first-anchor position, including the no-anchor case, is replaced by 25
                // mm.
                if (minValue.Value(Linear.mm) == 0) minValue.Value(Linear.mm, 25);
                maxValue.Value(Linear.mm, lastAnchorX);
            };

            // Sum of the s values of the loads before the current one.
            var loadAggregate = 0.0;
            // Only complex input is checked; for simple input an empty dictionary is returned.
            if (loadInputType == ELoadInputType.Complex)
            {
                foreach (var load in loads)
                {
                    calculateMinMax();

                    // The first load's floor is reset to the raw first-anchor x, which overrides
                    // the 25 mm replacement. Loads are compared by equality, so a single load is
                    // both first and last.
                    if (load == loads.First())
                        minValue.Value(Linear.mm, firstAnchorX);

                    if (load == loads.Last())
                    {
                        maxValue.Value(Linear.mm, lastAnchorX);

                        // Without anchors the ceiling falls back to the rail length minus the
                        // floor. Example: for a 1000 mm rail and a last load that is not also the
                        // first, 1000 - 25 = 975 mm.
                        if (maxValue.Value(Linear.mm) == 0) maxValue.Value(Linear.mm, Position.Rail.Length[Linear.mm] - minValue.Value(Linear.mm));
                    }

                    // Each load's offset must reach the floor; the first load raises
                    // DeltaSFloorBreak and every later one DeltaSFloorBreakStart.
                    if (load.s[Linear.mm] < minValue.Value(Linear.mm))
                    {
                        if (load == loads.First())
                            messages.Set(EValidationMessageType.Warning, EValidationMessageID.DeltaSFloorBreak, format(EtaDResource.TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be, minValue, MeasurementService.MainLinearUnit));
                        else
                            messages.Set(EValidationMessageType.Warning, EValidationMessageID.DeltaSFloorBreakStart, format(EtaDResource.TheLastDistanceBetweenTheLoadsMustBeAtLeast01Be1, minValue, MeasurementService.MainLinearUnit));
                    }
                    // Only the last load is tested against the ceiling, by its position: previous
                    // offsets plus its own. The message quotes the free length, Rail.Length minus
                    // the ceiling. Example: rail 1000 mm, last anchor 975 mm, offsets 100, 300 and
                    // 600 give 400 + 600 = 1000 > 975, so the warning quotes 25 mm.
                    if (load == loads.Last() && load.s[Linear.mm] + loadAggregate > maxValue.Value(Linear.mm))
                        messages.Set(EValidationMessageType.Warning, EValidationMessageID.DeltaSCeilingBreak, format(EtaDResource.TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be, Linear.Create(Position.Rail.Length[Linear.mm] - maxValue.Value(Linear.mm), Linear.mm), MeasurementService.MainLinearUnit));

                    loadAggregate += load.s[Linear.mm];
                }
                // After all loads, a total beyond the rail length adds a note. In the example
                // above, 1000 is not beyond 1000, so no note is added.
                if (loadAggregate > Position.Rail.Length[Linear.mm]) messages.Set(EValidationMessageType.Note, EValidationMessageID.DeltaSGreaterRailLength, EtaDResource.LoadBeyondRail);
            }

            return messages;
        }

        /// <summary>
        /// Checks the Loaddistance
        /// </summary>
        protected virtual void checkLoadDistance() { }

        /// <summary>
        /// Checks the DeltaN
        /// </summary>
        protected virtual void checkDeltaN()
        {
            // Simple input is fully handled by checkDeltaNSimpleLoad, which returns true in that
            // case.
            if (checkDeltaNSimpleLoad()) return;

            var loadsExceeding = new List<ICharacteristicLoad>();
            var loadsDeltaNBelowZero = new List<ICharacteristicLoad>();

            // DeltaN is only checked when every point load, and with a rail pair every rail pair
            // load, is characteristic; otherwise both messages are cleared.
            if (!(Position.Loads.Pointloads.All(l => l is ICharacteristicLoad)))
            {
                Remove(EValidationMessageID.DeltaNFloorBreak);
                Remove(EValidationMessageID.DeltaNCeilingBreak);
                return;
            }

            if (Position.Geometry.RailPairUsed)
            {
                if (!Position.Loads.PointloadsRailPair.All(l => l is ICharacteristicLoad))
                {
                    Remove(EValidationMessageID.DeltaNFloorBreak);
                    Remove(EValidationMessageID.DeltaNCeilingBreak);
                    return;
                }
            }

            // Loads with DeltaN above their own Nkq, and loads with a negative DeltaN, are
            // collected from both lists.
            loadsExceeding.AddRange(Position.Loads.Pointloads.OfType<ICharacteristicLoad>().Where(load => load.Delta_N[Pointload.kN] > load.Nkq[Pointload.kN]));
            loadsDeltaNBelowZero.AddRange(Position.Loads.Pointloads.OfType<ICharacteristicLoad>().Where(load => load.Delta_N[Pointload.kN] < 0));

            if (Position.Geometry.RailPairUsed)
            {
                loadsExceeding.AddRange(Position.Loads.PointloadsRailPair.OfType<ICharacteristicLoad>().Where(load => load.Delta_N[Pointload.kN] > load.Nkq[Pointload.kN]));
                loadsDeltaNBelowZero.AddRange(Position.Loads.PointloadsRailPair.OfType<ICharacteristicLoad>().Where(load => load.Delta_N[Pointload.kN] < 0));
            }

            // Only the load with the largest DeltaN among those exceeding is reported: its Nkq as
            // the limit and its 1-based index in Pointloads, or in PointloadsRailPair when it is
            // not in the first list. Example: DeltaN 5 with Nkq 3 and DeltaN 8 with Nkq 6 report
            // load 2 with a limit of 6.
            if (loadsExceeding.Count > 0)
            {
                var index = -1;
                var indexLoadlist = -1;
                var maxDeltaN = double.MinValue;
                ICharacteristicLoad foundLoad = null;
                foreach (var load in loadsExceeding)
                {
                    // Strictly greater keeps the first of several equal DeltaN values.
                    if (load.Delta_N[Pointload.kN] > maxDeltaN) { foundLoad = load; maxDeltaN = foundLoad.Delta_N[Pointload.kN]; }
                }

                index = loadsExceeding.IndexOf(foundLoad);
                indexLoadlist = Position.Loads.Pointloads.IndexOf(foundLoad);
                if (indexLoadlist == -1 && Position.Geometry.RailPairUsed)
                    indexLoadlist = Position.Loads.PointloadsRailPair.IndexOf(foundLoad);

                Add(EValidationMessageType.Warning, EValidationMessageID.DeltaNCeilingBreak, string.Format(EtaDResource.HasToBeAtMost12FormatAtLoad3, "deltaN", loadsExceeding[index].Nkq[MeasurementService.MainPointloadUnit], MeasurementService.MainPointloadUnit.Symbol, indexLoadlist + 1));
            }
            else Remove(EValidationMessageID.DeltaNCeilingBreak);

            // Likewise only the most negative DeltaN is reported, with 0 as the limit and its
            // 1-based index found the same way.
            if (loadsDeltaNBelowZero.Count > 0)
            {
                var index = -1;
                var indexLoadlist = -1;
                var minDeltaN = double.MaxValue;
                ICharacteristicLoad foundLoad = null;
                foreach (var load in loadsDeltaNBelowZero)
                {
                    if (load.Delta_N[Pointload.kN] < minDeltaN) { foundLoad = load; minDeltaN = foundLoad.Delta_N[Pointload.kN]; }
                }
                index = loadsDeltaNBelowZero.IndexOf(foundLoad);
                indexLoadlist = Position.Loads.Pointloads.IndexOf(foundLoad);
                if (indexLoadlist == -1 && Position.Geometry.RailPairUsed)
                    indexLoadlist = Position.Loads.PointloadsRailPair.IndexOf(foundLoad);

                Add(EValidationMessageType.Warning, EValidationMessageID.DeltaNFloorBreak, string.Format(EtaDResource.HasToBeAtLeast12FormatAtLoad3, "deltaN", 0, MeasurementService.MainPointloadUnit.Symbol, indexLoadlist + 1));
            }
            else Remove(EValidationMessageID.DeltaNFloorBreak);

        }

        private bool checkDeltaNSimpleLoad()
        {
            if (Position.Loads.LoadInputType.Equals(ELoadInputType.Simple))
            {
                var minValue = Pointload.Create(0, Pointload.kN);
                // For simple input DeltaN must lie between 0 and the simple load's own Nkq.
                // Example: Nkq 10 kN with DeltaN 12 kN adds the ceiling warning quoting 10 kN.
                var maxValue = Pointload.Create(Position.Loads.SimpleLoad.Nkq[Pointload.kN], Pointload.kN);
                
                if (Position.Loads.SimpleLoad.Delta_N[Pointload.kN] <= maxValue.Value(Pointload.kN))
                    Remove(EValidationMessageID.DeltaNCeilingBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.DeltaNCeilingBreak, CeilingBreakMessage("deltaN", maxValue, MeasurementService.MainPointloadUnit));

                if (Position.Loads.SimpleLoad.Delta_N[Pointload.kN] >= minValue.Value(Pointload.kN))
                    Remove(EValidationMessageID.DeltaNFloorBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.DeltaNFloorBreak, FloorBreakMessage("deltaN", minValue, MeasurementService.MainPointloadUnit));

                // True tells checkDeltaN that the simple load was handled, so the point load lists
                // are skipped.
                return true;

            }
            // False for any other input type, so checkDeltaN goes on with the point loads.
            return false;
        }

        /// <summary>
        /// Checks the RailLength
        /// </summary>
        private void checkRailLength()
        {
            // The allowed range spans the shortest to the longest rail length from the factory
            // service. If the service returns none, the rail length messages are left as they are.
            var result = _factoryService.createRailLengths();
            if (result.Count() > 0)
            {
                var maxValue = result.Max();
                var minValue = result.Min();
                //tolerance needed, because of conversion between different Units (mm to inch leads to floating-point creepage)
                if (Position.Rail.Length[Linear.mm] <= maxValue.Value(Linear.mm) + 0.01)
                    Remove(EValidationMessageID.RailLengthCeilingBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.RailLengthCeilingBreak, CeilingBreakMessage(EtaDResource.RailLength, maxValue, MeasurementService.RailLinearUnit));

                if (Position.Rail.Length[Linear.mm] >= minValue.Value(Linear.mm) - 0.01)
                    Remove(EValidationMessageID.RailLengthFloorBreak);
                else
                    Add(EValidationMessageType.Warning, EValidationMessageID.RailLengthFloorBreak, FloorBreakMessage(EtaDResource.RailLength, minValue, MeasurementService.RailLinearUnit));
            }
        }

        /// <summary>
        /// Checks the AnchorArrengement
        /// </summary>
        protected virtual void checkAnchorArrangement()
        {
            // Read from the provider; with no rails all three anchor messages are cleared.
            var rails = RailProvider.Rails;
            if (rails.Count() == 0)
            {
                Remove(EValidationMessageID.RailAnchorStartDistance);
                Remove(EValidationMessageID.RailAnchorEndDistance);
                Remove(EValidationMessageID.RailAnchorInsideDistance);
                return;
            }

            // Each of the three anchor rules is graded the same way: a warning when every rail
            // violates it, a note when only some do, removal when none do. Example: two rails with
            // only one too close at the start give a start-distance note.
            if (rails.All(RailExtensions.ViolatesAnchorStartDistance))
                Add(EValidationMessageType.Warning, EValidationMessageID.RailAnchorStartDistance, EtaDResource.AnchorDistanceValidationStart);
            else if (rails.Any(RailExtensions.ViolatesAnchorStartDistance))
                Add(EValidationMessageType.Note, EValidationMessageID.RailAnchorStartDistance, EtaDResource.AnchorDistanceValidationStart);
            else
                Remove(EValidationMessageID.RailAnchorStartDistance);


            if (rails.All(RailExtensions.ViolatesAnchorEndDistance))
                Add(EValidationMessageType.Warning, EValidationMessageID.RailAnchorEndDistance, EtaDResource.AnchorDistanceValidationEnd);
            else if (rails.Any(RailExtensions.ViolatesAnchorEndDistance))
                Add(EValidationMessageType.Note, EValidationMessageID.RailAnchorEndDistance, EtaDResource.AnchorDistanceValidationEnd);
            else
                Remove(EValidationMessageID.RailAnchorEndDistance);


            if (rails.All(RailExtensions.ViolatesAnchorIntermediateDistance))
                Add(EValidationMessageType.Warning, EValidationMessageID.RailAnchorInsideDistance, EtaDResource.AnchorDistanceValidationIntermediate);
            else if (rails.Any(RailExtensions.ViolatesAnchorIntermediateDistance))
                Add(EValidationMessageType.Note, EValidationMessageID.RailAnchorInsideDistance, EtaDResource.AnchorDistanceValidationIntermediate);
            else
                Remove(EValidationMessageID.RailAnchorInsideDistance);

        }

        /// <summary>
        /// Checks the fyk Value
        /// </summary>
        protected virtual void checkFyk()
        {
            // Yield strength is compared and reported in MN/m² directly, not in a unit chosen by
            // the measurement service.
            var minValue = Distributedload.Create(100, Distributedload.MN_m2);
            var maxValue = Distributedload.Create(1000, Distributedload.MN_m2);

            if (Position.Reinforcement.Fyk[Distributedload.MN_m2] >= minValue.Value(Distributedload.MN_m2))
                Remove(EValidationMessageID.FykFloorBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.FykFloorBreak, FloorBreakMessage(EtaDResource.YieldStrengthOfSteel, minValue, Distributedload.MN_m2));

            if (Position.Reinforcement.Fyk[Distributedload.MN_m2] <= maxValue.Value(Distributedload.MN_m2))
                Remove(EValidationMessageID.FykCeilingBreak);
            else
                Add(EValidationMessageType.Warning, EValidationMessageID.FykCeilingBreak, CeilingBreakMessage(EtaDResource.YieldStrengthOfSteel, maxValue, Distributedload.MN_m2));

        }

        /// <summary>
        /// Checks the Hnom
        /// </summary>
        protected virtual void checkManualHnom()
        {
            // Only clears the manual hNom message in this class; the method is virtual, so a
            // derived kernel can supply its own rule.
            Remove(EValidationMessageID.ManualHnom);
        }
        #endregion
    }
}
