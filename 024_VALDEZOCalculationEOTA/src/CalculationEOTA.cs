/*
 * Runs the rail-and-bolt design calculation on a BackgroundWorker and then picks the rail and bolt
 * to show as the result. Start captures the caller's culture, clears earlier results and pumps
 * window messages until the worker ends. The worker runs three stages in order. Init builds and
 * filters the candidate rails and sets the load-movement limits. Calculate proves the bolts of all
 * rails at once and then proves each rail in turn. SelectRailAndBolt then makes the choice. The
 * rails list, boltProofTotal and the strategy objects are shared by every stage, so later stages
 * read what earlier ones stored on the rails and proofs.
 */
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.EOTA.Strategies;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Holds one strategy object per kind of proof. Each is created once and reused for every rail
    /// of every run. The proofs write their results onto the rail, its anchors or boltProofTotal
    /// rather than returning them.
    /// </summary>
    internal class CalculationEOTA : CalculationBase, ICalculationEOTA
    {
        /// <summary>
        /// Protected and set through the virtual SetMovementLoadsStrategy, so a derived class can
        /// use another load-movement strategy. Init sets its step limits before each run.
        /// </summary>
        protected IMovementLoadsStrategy movementLoadsStrategy;
        private delegate void Delegate(INotifyPropertyChangedList<IDesignLoad> loads);

        private IBendingResistanceStrategy bendingResistanceStrategy;
        private ILocalFlexureOfChannelLipsStrategy localFlexureOfChannelLipsStrategy;
        private IRailValidationProofStrategy validationProofStrategy;
        private IFatigueLoadingRailProofStrategy fatigueLoadingRailProofStrategy;
        private IFireExposureRailProofStrategy fireExposureRailProofStrategy;
        /// <summary>
        /// Bolt proofs for all candidate rails of the current run. BoltProof fills it once before
        /// the per-rail loop, and bolt selection, the lips-flag pass and the seismic deformation
        /// step read it afterwards.
        /// </summary>
        private BoltProofTotalEOTA boltProofTotal;
        /// <summary>
        /// Culture of the thread that called Start, reapplied on the worker thread in
        /// backgroundWorker_DoWork.
        /// </summary>
        private CultureInfo cultureInfo;
        private List<ICalculationServiceListener> CalculationServiceListenerList = new List<ICalculationServiceListener>();
        private ShearXAnchorProofStrategy shearXAnchorProofStrategy;


        public CalculationEOTA(IApplicationService applicationService, int railLocationIndex) : base(applicationService, railLocationIndex)
        {
            boltProofTotal = new BoltProofTotalEOTA(applicationService);
            // The call is virtual, so a derived override runs here, before the body of the derived
            // constructor.
            SetMovementLoadsStrategy();
            bendingResistanceStrategy = new BendingResistanceStrategy(applicationService);
            localFlexureOfChannelLipsStrategy = new LocalFlexureOfChannelLipsStrategy(applicationService);
            validationProofStrategy = new RailValidationProofStrategyEOTA(applicationService);
            fatigueLoadingRailProofStrategy = new FatigueLoadingRailProofStrategy(applicationService);
            fireExposureRailProofStrategy = new FireExposureRailProofStrategy(applicationService);
            shearXAnchorProofStrategy = new ShearXAnchorProofStrategy(applicationService);

            // Handlers are attached once per instance, so every run of the same worker uses them.
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        }

        public override IBoltProofTotal BoltProofTotal
        {
            get { return boltProofTotal; }
        }

        /// <summary>
        /// Setting a different bolt first updates the selected bolt proof. It then points the fire
        /// and fatigue proofs at the new bolt's diameter and the lips-flexure proof at the bolt,
        /// and only then raises the two change events. Setting the same bolt again does nothing.
        /// </summary>
        public override IBolt SelectedBolt
        {
            get { return selectedBolt; }
            set
            {
                if (selectedBolt != value)
                {
                    var copyOfOldValue = selectedBolt;
                    selectedBolt = value;

                    // The old selected proof is kept so the BoltProofTotal change event can carry
                    // both the old and the new selected proof.
                    var oldBoltProofValue = boltProofTotal.SelectedBoltProof;
                    boltProofTotal.SetSelectedBoltProof(selectedBolt);

                    SetFireExposureRailProof();
                    SetFatigueLoadingRailProof();

                    // The lips-flexure proof is updated only when the selected rail has a rail
                    // proof with a lips total.
                    if ((selectedRail?.Proof != null) && (selectedRail.Proof as IRailProofEOTA).LocalFlexureOfLipsProofTotal != null)
                    {
                        (selectedRail.Proof as IRailProofEOTA).LocalFlexureOfLipsProofTotal.SelectedBolt = selectedBolt;
                    }

                    this.firePropertyChanged("SelectedBolt", copyOfOldValue, value);
                    this.firePropertyChanged("BoltProofTotal", oldBoltProofValue, boltProofTotal.SelectedBoltProof);
                }
            }
        }

        /// <summary>
        /// Success needs three things: a selected rail, a passed proof on that rail and a passed
        /// bolt proof total. With no rail selected it is false.
        /// </summary>
        public override bool IsSuccessful
        {
            get { return (SelectedRail != null) && SelectedRail.Proof.IsSuccessful && BoltProofTotal.IsSuccessful; }
        }

        /// <summary>
        /// Sets the default load-movement strategy, whose anchor proof is built with the
        /// supplementary-reinforcement strategy for any anchor. It is called from the constructor.
        /// </summary>
        protected virtual void SetMovementLoadsStrategy()
        {
            movementLoadsStrategy = new Common.Strategies.MovementLoadsWithTwoLoopStrategy(applicationService, new AnchorProofStrategy(applicationService, new SupplementaryReinforcementAnyAnchorStrategy(applicationService)));
        }

        /// <summary>
        /// Starts a run unless one is already busy, then waits for it. The loop keeps the calling
        /// thread pumping window messages with Application.DoEvents until the worker is no longer
        /// busy or a cancellation is pending.
        /// </summary>
        public override void Start()
        {
            if (IsBusy)
                return;

            // The worker thread does not share this thread's culture setting, so the culture is
            // stored here and set on the worker in DoWork.
            cultureInfo = Thread.CurrentThread.CurrentCulture;

            // isBusy is set before the worker starts, and it is reset only in
            // backgroundWorker_RunWorkerCompleted.
            isBusy = true;
            isCanceled = false;
            Clear();

            fireStarted();

            backgroundWorker.RunWorkerAsync();
            while (backgroundWorker.IsBusy)
            {
                // Leaving on a pending cancellation returns control while the worker may still be
                // running. The worker's own checks then stop it between stages.
                if (backgroundWorker.CancellationPending)
                {
                    break;
                }
                // When Start runs on a Windows Forms UI thread, DoEvents lets the worker's
                // progress and completion callbacks run there while Start waits.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs on the worker thread and prepares the run. It sets how far and in what steps loads
        /// may move, chooses the candidate rails and filters them by fatigue and loading type. It
        /// also sorts them, drops rails that fail validation and trims their bolt lists. Progress
        /// reaches 50 when it ends.
        /// </summary>
        private void Init()
        {
            switch (position.Loads.LoadCorridor.LoadCorridorType)
            {
                // The limits come from the position in millimetres and go to both the
                // load-movement and the bending-resistance strategies, which are always given the
                // same values.
                case ELoadCorridorType.DefinedAdjustment:
                    movementLoadsStrategy.MaxLoadMovement = position.Loads.LoadCorridor.maxLoadMovement[Linear.mm];
                    movementLoadsStrategy.IntermediateStepWidth = position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm];

                    bendingResistanceStrategy.MaxLoadMovement = position.Loads.LoadCorridor.maxLoadMovement[Linear.mm];
                    bendingResistanceStrategy.IntermediateStepWidth = position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm];
                    break;
                case ELoadCorridorType.FullVariability:
                    // Movement is unbounded with 10 mm steps. A corridor type not listed in this
                    // switch keeps the limits of the previous run.
                    movementLoadsStrategy.MaxLoadMovement = Double.MaxValue;
                    movementLoadsStrategy.IntermediateStepWidth = 10.0;

                    bendingResistanceStrategy.MaxLoadMovement = Double.MaxValue;
                    bendingResistanceStrategy.IntermediateStepWidth = 10.0;
                    break;
                // Zero movement and zero step width, so the loads stay where they are placed.
                case ELoadCorridorType.PrecisePositioning:
                    movementLoadsStrategy.MaxLoadMovement = 0;
                    movementLoadsStrategy.IntermediateStepWidth = 0;

                    bendingResistanceStrategy.MaxLoadMovement = 0;
                    bendingResistanceStrategy.IntermediateStepWidth = 0;
                    break;
            }

            // Rails of the calculation model take precedence. A missing or empty list falls back
            // to the factory's default rails.
            if (CalculationModel.Rails != null && CalculationModel.Rails.Count > 0)
                rails = CalculationModel.Rails;
            else
                rails = new List<IRail>(factoryService.createRails());

            // For fatigue loading, names with "52/34", a dash and then anything other than an
            // optionally spaced "Q" are removed. So "52/34 - Q" is kept and "52/34 - X" goes. In
            // every other case, names matching "52/34", a dash and "Q" are removed instead.
            if (position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading)
                rails = rails.Where(n => (false == Regex.Match(n.Name, @"52/34 *- *(?! *Q)").Success)).ToList();
            else
                rails = rails.Where(n => (false == Regex.Match(n.Name, @"52/34 *- *Q").Success)).ToList();

            // Seismic loading narrows the list and then jumps into the Static branch with goto.
            // This way all three supported loadings share the sorting, validation and bolt
            // trimming. Any other loading throws NotImplementedException, which reaches
            // RunWorkerCompleted as e.Error.
            switch (position.Common.Loading.Loading)
            {
                case ELoading.Seismic:
                    // Keeps HZA or HZADyn rails whose name contains "PS" but not "29/20". It also
                    // keeps any rail whose name contains "40/22P", whatever its type.
                    rails = rails.Where(n =>
                      ((n.RailType == ERailType.HZA || n.RailType == ERailType.HZADyn) &&
                          (n.Name.Contains("PS") && (!n.Name.Contains("29/20")))) ||
                          n.Name.Contains("40/22P")).ToList(); // seismic only with PS and 40/22P
                    // Performance category C1 also drops names containing "41/27" or "64/44".
                    if (position.Common.Loading.PerformanceCategory == EPerformanceCategory.C1)
                        rails = rails.Where(n => (!n.Name.Contains("41/27")) && (!n.Name.Contains("64/44"))).ToList();
                    goto case ELoading.Static;
                case ELoading.Static:
                case ELoading.Accidential:
                    // Sorting by profile type and then profile name fixes the order in which rails
                    // are proved. It also decides which passing rail comes first when
                    // SelectRailAndBolt falls back to the first passing rail.
                    rails = rails.OrderBy(railProfile => railProfile.Profile.ProfileType)
                        .ThenBy(railProfile => ((IProfile)railProfile.Profile).Name).ToList();

                    // The MaxProofs of every anchor are cleared so that earlier results on these
                    // anchors do not remain in the new maxima.
                    foreach (var rail in rails)
                        foreach (var anchor in rail.Anchors)
                            ((IAnchorProofEOTA)anchor.Proof).MaxProofs.Clear();

                    // Rails to drop are collected first and removed after the loop, because
                    // removing from rails while enumerating it would throw.
                    var removeList = new List<IRail>();
                    foreach (var rail in rails)
                    {
                        validationProofStrategy.Proof(position, rail, CalculationModel);
                        // A rail is dropped only for a minimum-component-thickness message or a
                        // longitudinal-force-not-permitted message. Other validation messages keep
                        // it.
                        if (rail.Proof.getAs<IRailProofEOTA>().ValidationProof.MessageList.Any(n => n.ID == (int)VALDEZO.Calculation.Common.EValidationMessageID.minComponentThickness || n.ID == (int)VALDEZO.Calculation.Common.EValidationMessageID.LongitudinalForceIsNotPermitted))
                            removeList.Add(rail);
                    }

                    removeList.ForEach(n => rails.Remove(n));

                    // If any point load carries a nonzero Nxd, or the loading is seismic, "40/22P"
                    // rails keep only bolts whose name contains "HSR".
                    if (CalculationModel.Pointloads.Any(n => n.Nxd.ValueSI != 0) ||
                        position.Common.Loading.Loading == ELoading.Seismic)
                    {
                        if (rails.Any(n => ((IProfile)n.Profile).Name == "40/22P"))
                        {
                            foreach (var item in rails.Where(n => ((IProfile)n.Profile).Name == "40/22P"))
                            {
                                // ToList takes a snapshot first, so removing from item.Bolts
                                // inside ForEach does not disturb the enumeration.
                                item.Bolts.Where(n => !n.Name.Contains("HSR")).ToList().ForEach(n => item.Bolts.Remove(n));
                            }
                        }
                    }

                    // Seismic and accidential loading keep only bolts of strength class 8.8 or
                    // HCR_50. BoltPerRailProof later replaces rail.Bolts with a fresh factory list
                    // and applies its own filters.
                    if (position.Common.Loading.Loading != ELoading.Static)
                    {
                        foreach (var rail in rails)
                        {
                            rail.Bolts
                            .Where(n => n.Values.StrengthClass != EBoltStrengthClass.BSC8_8 && n.Values.StrengthClass != EBoltStrengthClass.BSCHCR_50)
                            .ToList().ForEach(n => rail.Bolts.Remove(n));
                        }
                    }

                    // These two reports move progress from the 25 set in DoWork to 50, where
                    // Calculate takes over.
                    backgroundWorker.ReportProgress(37);
                    backgroundWorker.ReportProgress(50);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Proves all rails. The bolt proofs for every rail run first in one call. Then each rail,
        /// in list order, gets its own bolt-based proofs and its rail proof. Progress climbs from
        /// 50 towards 75 in two equal steps per rail.
        /// </summary>
        private void Calculate()
        {
            // Example: 4 rails give 25 / 8 = 3.125 per step, so progress is reported as 53, 56,
            // 59, 62 and so on up to 75. Math.Max keeps the divisor at least 2 when the list is
            // empty.
            double increment = 25.0f / (2 * Math.Max(1, rails.Count));
            double progress = 50.0;
            BoltProof();

            for (int i = 0; i < rails.Count; ++i)
            {
                // Only isCanceled is checked here, once per rail. A cancel stops before the next
                // rail and leaves the later rails unproved.
                if (isCanceled)
                    break;

                BoltPerRailProof(rails[i]);
                progress += increment;
                backgroundWorker.ReportProgress((int)progress);

                // RailProof needs the bolts and the bending and lips results that BoltPerRailProof
                // has just written to this rail.
                RailProof(rails[i]);
                progress += increment;
                backgroundWorker.ReportProgress((int)progress);
            }
        }

        /// <summary>
        /// A single call proves the bolts of all candidate rails together and fills boltProofTotal.
        /// </summary>
        private void BoltProof()
        {
            boltProofTotal.Calculate(position, rails, CalculationModel);
        }

        /// <summary>
        /// Builds this rail's bolt list from the factory and trims it by the load conditions. It
        /// then runs the bending, lips-flexure, fire and fatigue proofs for the rail and its bolt
        /// diameters.
        /// </summary>
        private void BoltPerRailProof(IRail rail)
        {
            List<IBolt> boltsList;
            // Without a clamping length the factory gets null. Otherwise the length is passed as a
            // millimetre value.
            if (!position.Bolt.IsClampingLength)
                boltsList = factoryService.createBolts(position.Common.DesignCode, rail, position.Bolt.Material, null).ToList();
            else
            {
                var clampingLength = Linear.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                boltsList = factoryService.createBolts(position.Common.DesignCode, rail, position.Bolt.Material, clampingLength).ToList();
            }

            // If any point load has an Nxd above 0.0001 in SI units, some bolts are removed. These
            // are the bolts for which the kernel's VRksl_x is exactly zero for this profile,
            // material, diameter and intended use.
            if (CalculationModel.Pointloads.Any(n => Math.Abs(n.Nxd.ValueSI) > 0.0001))
            {
                IValueService valueServces = applicationService.GetService<IValueService>();
                IValueKernelEOTA valueKernels = valueServces.GetKernel<IValueKernelEOTA>();
                // pin is a deferred query, so Count and Except each run the kernel lookup again
                // for every bolt.
                var pin = boltsList.Where(n =>
                valueKernels.getVRksl_x(((IProfile)rail.Profile).Name, rail.Properties.Material, n.Geometry.Diameter, rail, position.Common.Loading.IntendedUse) == 0);
                if (pin.Count() > 0)
                {
                    boltsList = boltsList.Except(pin).ToList();
                }
            }

            // This is the same HSR-only rule that Init applies to "40/22P", but here only point
            // loads with a nonzero Nxd trigger it.
            if (((IProfile)rail.Profile).Name == "40/22P")
            {
                if (CalculationModel.Pointloads.Any(n => n.Nxd.ValueSI != 0))
                {
                    boltsList.Where(n => !n.Name.Contains("HSR")).ToList().ForEach(n => boltsList.Remove(n));
                }
            }


            // Under accidential loading only strength classes 8.8 and HCR_50 remain in this list.
            if (position.Common.Loading.Loading == ELoading.Accidential)
            {
                boltsList
                            .Where(n => n.Values.StrengthClass != EBoltStrengthClass.BSC8_8 && n.Values.StrengthClass != EBoltStrengthClass.BSCHCR_50)
                            .ToList().ForEach(n => boltsList.Remove(n));
            }

            // The trimmed list replaces whatever Init left on rail.Bolts. The proofs below and the
            // later bolt selection all read this list.
            rail.Bolts = boltsList;
            var boltsCollection = rail.Bolts;

            // The lips, fire and fatigue proofs are computed per diameter from this collection.
            var diameters = factoryService.getDiameters(boltsCollection);

            // Bending resistance runs first and uses the movement limits set in Init.
            bendingResistanceStrategy.Proof(rail, CalculationModel);

            localFlexureOfChannelLipsStrategy.Proof(position, rail, diameters, CalculationModel);

            fireExposureRailProofStrategy.Proof(rail, diameters, CalculationModel);

            fatigueLoadingRailProofStrategy.Proof(rail, diameters, CalculationModel);

        }

        /// <summary>
        /// Proves the rail itself after its bolts, in this order: anchor shear in x, then the
        /// load-movement proof with anchors. The Vc_x adjustment and the seismic C2 deformations
        /// come last because they read the anchor and lips results of the earlier steps.
        /// </summary>
        private void RailProof(IRail rail)
        {
            shearXAnchorProofStrategy.Proof(rail, CalculationModel);

            movementLoadsStrategy.Proof(rail, CalculationModel);

            Adapt_Vc_x_IfNecessary(rail);

            SeismicDeformationsForCategoryC2(rail);
        }

        /// <summary>
        /// Applies only to seismic loading in category C2. For each load case and each bolt it
        /// stores displacement values: base values from the kernel for this profile and material,
        /// scaled by the largest utilisation of the bolt and the channel lips.
        /// </summary>
        private void SeismicDeformationsForCategoryC2(IRail rail)
        {
            if (position.Common.Loading.Loading != ELoading.Seismic
                || position.Common.Loading.PerformanceCategory != EPerformanceCategory.C2
                || (rail?.Proof) == null)
                return;

            var valuesService = applicationService.GetService<IValueService>();
            var kernel = valuesService.GetKernel<IValueKernelEOTA>();
            var bendingResistanceChannelProof = (rail.Proof as IRailProofEOTA).BendingResistance;
            var localFlexureOfLipsProofTotal = (rail.Proof as IRailProofEOTA).LocalFlexureOfLipsProofTotal;
            // Both the bending and the lips-flexure proofs must exist, because the lips proofs
            // supply the per-load-case betas.
            if (bendingResistanceChannelProof == null || localFlexureOfLipsProofTotal == null)
                return;

            // boltProofTotal is pointed at this rail before its per-load proofs are read below.
            boltProofTotal.Rail = rail;

            // The result object is attached to the rail proof first. It then gets one entry per
            // load case, in the order of BoltProofsPerLoad.
            var deformations = new SeismicDeformationsForCategoryC2();
            (rail.Proof as IRailProofEOTA).SeismicDeformationsForCategoryC2 = deformations;
            // for each load case one list with deformations per bolt associated
            deformations.SeismicDeformationsPerLoadpoint = Enumerable.Range(0, boltProofTotal.BoltProofsPerLoad.Count).Select(i => new SeismicDeformationsPerLoadpoint()).ToList<ISeismicDeformationsPerLoadpoint>();

            foreach (var bolt in rail.Bolts)
            {
                foreach (var loadPoint in boltProofTotal.BoltProofsPerLoad)
                {
                    var boltProof = loadPoint.GetBoltProof(bolt) as IBoltProofEOTA;
                    // The lips proofs for a diameter form a list aligned with the load cases. The
                    // load case's position in BoltProofsPerLoad therefore selects the matching
                    // entry.
                    var diameterProofs = localFlexureOfLipsProofTotal.GetProofOfDiameter(bolt.Geometry.Diameter) as IList<ILocalFlexureOfLipsBoltProofEOTA>;
                    var index = boltProofTotal.BoltProofsPerLoad.IndexOf(loadPoint);
                    var localFlexureOfLipsProof = diameterProofs[index];

                    var beta_Nd_x = boltProof.BetaNd_s;
                    var beta_NRd_s_l = localFlexureOfLipsProof.BetaNRd_s_l;
                    var beta_MRds_flex = localFlexureOfLipsProof.BetaMRds_flex;
                    var Delta_N_DLS = kernel.getDelta_N_DLS(((IProfile)rail.Profile).Name, rail.Properties.Material);
                    // The tension factor is the largest of the bolt's BetaNd_s and the lips'
                    // BetaNRd_s_l and BetaMRds_flex. Example: 0.4, 0.7 and 0.5 give 0.7, so a
                    // kernel value of 2 mm becomes 1.4 mm.
                    var beta_N_eq = Math.Max(Math.Max(beta_Nd_x, beta_NRd_s_l), beta_MRds_flex);
                    var Delta_N_DLS_eq = Delta_N_DLS * beta_N_eq;

                    // Each shear factor divides the design shear by VRdss. The larger of that
                    // ratio and the lips factor for the same direction is then used.
                    var beta_Vy = boltProof.Vd_y / boltProof.VRdss;
                    var beta_Vy_s = localFlexureOfLipsProof.Beta_Vy;
                    var Delta_Vy_DLS = kernel.getDelta_Vy_DLS(((IProfile)rail.Profile).Name, rail.Properties.Material);
                    var beta_Vy_eq = Math.Max(beta_Vy, beta_Vy_s);
                    var Delta_Vy_DLS_eq = Delta_Vy_DLS * beta_Vy_eq;

                    var beta_Vx = boltProof.Vd_x / boltProof.VRdss;
                    var beta_Vx_s = localFlexureOfLipsProof.BetaVsl_x;
                    var Delta_Vx_DLS = kernel.getDelta_Vx_DLS(((IProfile)rail.Profile).Name, rail.Properties.Material);
                    var beta_Vx_eq = Math.Max(beta_Vx, beta_Vx_s);
                    var Delta_Vx_DLS_eq = Delta_Vx_DLS * beta_Vx_eq;

                    // The shear displacements in y and x combine as a vector sum: 0.3 mm and 0.4
                    // mm give 0.5 mm.
                    var Delta_V_DLS = Math.Sqrt(Math.Pow(Delta_Vy_DLS_eq, 2) + Math.Pow(Delta_Vx_DLS_eq, 2));

                    var seismicDeformationsPerBolt = new SeismicDeformationsPerBolt();
                    // Fields ending in _eq_DLS receive the unscaled kernel values and fields
                    // ending in _DLS the scaled ones, all in millimetres.
                    seismicDeformationsPerBolt.Delta_N_eq_DLS.set_Value(Linear.mm, Delta_N_DLS);
                    seismicDeformationsPerBolt.Delta_Vy_eq_DLS.set_Value(Linear.mm, Delta_Vy_DLS);
                    seismicDeformationsPerBolt.Delta_Vx_eq_DLS.set_Value(Linear.mm, Delta_Vx_DLS);
                    seismicDeformationsPerBolt.Delta_N_DLS.set_Value(Linear.mm, Delta_N_DLS_eq);
                    seismicDeformationsPerBolt.Delta_Vy_DLS.set_Value(Linear.mm, Delta_Vy_DLS_eq);
                    seismicDeformationsPerBolt.Delta_Vx_DLS.set_Value(Linear.mm, Delta_Vx_DLS_eq);
                    seismicDeformationsPerBolt.Delta_V_DLS.set_Value(Linear.mm, Delta_V_DLS);
                    seismicDeformationsPerBolt.Beta_N_eq = beta_N_eq;
                    seismicDeformationsPerBolt.Beta_Vy_eq = beta_Vy_eq;
                    seismicDeformationsPerBolt.Beta_Vx_eq = beta_Vx_eq;

                    var index_2 = boltProofTotal.BoltProofsPerLoad.IndexOf(loadPoint);
                    // Each bolt is added once per load case under that load case's entry, keyed by
                    // the bolt.
                    deformations.SeismicDeformationsPerLoadpoint[index_2].SeismicDeformationsPerBolt.Add(bolt, seismicDeformationsPerBolt);
                }
            }
        }

        /// <summary>
        /// Applies when a point load has a nonzero Nxd, ConcreteAllEdgeFailureType is 0 and the
        /// edge failure type is cracked concrete without reinforcement. Anchors that do have
        /// existing reinforcement then get their edge resistance in x raised by 1.2. The rail's
        /// most loaded Vc_x anchor is then chosen again.
        /// </summary>
        private void Adapt_Vc_x_IfNecessary(IRail rail)
        {
            if (
                CalculationModel.Pointloads.Any(
                    n => n.Nxd.ValueSI != 0 && (position.Material.ConcreteAllEdgeFailureType == 0 && position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement)))
            {
                // Nothing changes unless at least one anchor of the rail has existing
                // reinforcement.
                if (rail.Anchors.Any(n => n.Proof.ExistingReinforcement != null))
                {
                    foreach (var anchor in rail.Anchors)
                    {
                        var proof = anchor.Proof as IAnchorProofEOTA;
                        if (proof?.MaxProofs.Vc_x != null)
                        {
                            if (proof?.ExistingReinforcement != null)
                            {
                                // The resistance is multiplied by 1.2 and Beta divided by 1.2,
                                // with Psi_reV recording the factor. Example: a Beta of 0.9
                                // becomes 0.75.
                                proof.MaxProofs.Vc_x.VRd_c_xx.ValueSI *= 1.2;
                                (proof.MaxProofs.Vc_x as Vc_xEOTA).Beta /= 1.2;
                                (proof.MaxProofs.Vc_x as Vc_xEOTA).Psi_reV = 1.2;
                            }
                        }
                    }

                    // Scans again for the largest Vc_x Beta. The reference is reread from
                    // maxProof.Vc_x on each pass, so after a replacement the later anchors are
                    // compared with the new maximum.
                    var maxProof = (rail.Proof as IRailProofEOTA).AnchorProofTotal.MaxLoadedAnchor;
                    // An anchor replaces the maximum only if its Beta exceeds the current one by
                    // more than this tolerance, so near-ties keep the earlier anchor.
                    double epsilon = 0.00001;
                    foreach (var anchor in rail.Anchors)
                    {
                        var proof = anchor.Proof as IAnchorProofEOTA;
                        var maxProofVC_X = maxProof?.Vc_x != null ? maxProof.Vc_x.Proof.getAs<IAnchorProofEOTA>().MaxProofs.Vc_x : null;
                        if (maxProofVC_X != null)
                        {
                            if (proof?.MaxProofs.Vc_x != null)
                                if (maxProofVC_X.Beta - proof.MaxProofs.Vc_x.Beta < -epsilon)
                                {
                                    maxProof.Vc_x = anchor;
                                }
                        }
                    }


                }

            }

        }

        /// <summary>
        /// Returns the smallest and largest bolt diameter of the rail in millimetres, or -1 for
        /// both when the rail has no diameters.
        /// </summary>
        private void SetMinMaxBoltDiamaterOfRail(IRail rail, out double minBoltDiameter, out double maxBoltDiameter)
        {
            var diameters = factoryService.getDiameters(rail.Bolts) as IList<Linear>;
            minBoltDiameter = -1.0;
            maxBoltDiameter = -1.0;
            if (diameters.Count == 0)
                return;
            minBoltDiameter = diameters[0].get_Value(Linear.mm);
            maxBoltDiameter = diameters[0].get_Value(Linear.mm);
            for (int i = 1; i < diameters.Count; i++)
            {
                if (minBoltDiameter > diameters[i].get_Value(Linear.mm))
                    minBoltDiameter = diameters[i].get_Value(Linear.mm);
                if (maxBoltDiameter < diameters[i].get_Value(Linear.mm))
                    maxBoltDiameter = diameters[i].get_Value(Linear.mm);
            }

        }

        /// <summary>
        /// A2 and GV are treated as interchangeable, so either position material accepts bolts of
        /// either. Any other material must match exactly.
        /// </summary>
        private bool CompareBoltMaterialWithPositionBoltMaterial(IBolt bolt)
        {
            switch (position.Bolt.Material)
            {
                case EBoltMaterial.A2:
                case EBoltMaterial.GV:
                    return (bolt.Values.Material == EBoltMaterial.GV) || (bolt.Values.Material == EBoltMaterial.A2);
                default:
                    return bolt.Values.Material == position.Bolt.Material;
            }
        }

        /// <summary>
        /// Chooses the bolt of the selected rail. It first finds a target diameter in metres and
        /// clamps it to the rail's, the fire and the fatigue diameter ranges. A stored diameter can
        /// override that target, and a stored bolt name wins over all of it. Otherwise the first
        /// bolt at or above the target whose proofs pass is taken, with the rail's last bolt as the
        /// final fallback.
        /// </summary>
        protected override void SetSelectBolt()
        {
            var diameter = Double.MaxValue;
            // l stays -1 in this method, so the length test below passes for every bolt.
            double l = -1.0;
            // Clearing through the property also clears the fire and fatigue diameter selections
            // if a bolt was selected before.
            SelectedBolt = null;

            double minBoltDiameter = -1.0;
            double maxBoltDiameter = -1.0;

            SetMinMaxBoltDiamaterOfRail(selectedRail, out minBoltDiameter, out maxBoltDiameter);
            // Diameters come back in millimetres and are turned into metres to match ValueSI. A
            // rail without bolts gives -0.001 for both.
            minBoltDiameter /= 1000.0;
            maxBoltDiameter /= 1000.0;

            var selectedRailProof = selectedRail.Proof.getAs<IRailProofEOTA>();
            // The passed-diameter search runs only when the bolt proof total reports a minimum
            // passing diameter.
            if (boltProofTotal.MinBoltDiameterforProofIsSuccessful != null)
            {
                // Builds one list per load case. Each list holds proofs of bolts that have the
                // selected rail's profile name and a matching material and are named like a bolt
                // of the selected rail.
                var bProofsPerLoadCases = boltProofTotal.BoltProofsPerLoad
                .Select(n =>
                {
                    var bProof = n.BoltProofs
                                .Where(m => m.Bolt.Rail.Profile.Name == selectedRail.Profile.Name
                                            && CompareBoltMaterialWithPositionBoltMaterial(m.Bolt)
                                            && selectedRail.Bolts.Where(k => k.Name == m.Bolt.Name).Any()).ToList();
                    return bProof;
                }).ToList();

                // Distinct diameters, in ascending order, of bolts that passed both the bolt proof
                // and the lips proof in at least one load case.
                var allPassedDiameters = bProofsPerLoadCases.SelectMany(bProof => bProof, (bProof, bProof2) => new { bProof, bProof2 })
                    .Where(a => a.bProof2.IsSuccessful && a.bProof2.IsLipsProofSuccessful)
                    .Select(a => a.bProof2.Bolt.Geometry.Diameter.ValueSI)
                    .Distinct().OrderBy(n => n); //all proofs passed distinct diameters(without strengths class)

                // Strength classes of every gathered proof, whether it passed or not.
                var diameterStrengths = bProofsPerLoadCases.SelectMany(bProof => bProof, (bProof, bProof2) => new { bProof, bProof2 }).Select(bProof => bProof.bProof2.Bolt.Values.StrengthClass).Distinct().OfType<EBoltStrengthClass>().ToList();
                // Tries the smallest diameter first. A diameter is taken when, for some strength
                // class, proofs at that diameter exist and none fails either check in any load
                // case. Example: 12 mm passes in class 8.8 for all load cases but fails one in
                // another class, so 12 mm is chosen through 8.8.
                foreach (var n in allPassedDiameters)
                {
                    var onePewDiameterForStrengthCheck = false;
                    foreach (var mat in diameterStrengths)
                    {
                        // all passed proof with diameter
                        var passedProoOfForEachDiameterPerStrength = bProofsPerLoadCases
                            .SelectMany(bProof => bProof, (bProof, bProof2) => new { bProof, bProof2 })
                            .Where(a => Math.Abs(a.bProof2.Bolt.Geometry.Diameter.ValueSI - n) < 1e-06 && a.bProof2.Bolt.Values.StrengthClass == mat).Select(a => a.bProof2);

                        // If minium count of Bolts of the same diameter(one for seismic rails) are passed
                        if (passedProoOfForEachDiameterPerStrength.Any())
                            if (!bProofsPerLoadCases
                                .SelectMany(bProof => bProof, (bProof, bProof2) => new { bProof, bProof2 })
                                .Where(a => Math.Abs(a.bProof2.Bolt.Geometry.Diameter.ValueSI - n) < 1e-06
                                        && a.bProof2.Bolt.Values.StrengthClass == mat
                                        && ((!a.bProof2.IsSuccessful) || (!a.bProof2.IsLipsProofSuccessful)))
                                .Select(a => a.bProof2).Any())
                            {
                                //take diameter from passed proof at corresponding rail
                                diameter = n;
                                // The flag ends the outer loop as well, so the first, smallest
                                // qualifying diameter stays.
                                onePewDiameterForStrengthCheck = true;
                                break;
                            }
                    }
                    if (onePewDiameterForStrengthCheck)
                        break;
                }
            }

            // If the bolt proof total failed, the diameter of its selected proof replaces the
            // search result.
            if (boltProofTotal.SelectedBoltProof != null)
            {
                if (!boltProofTotal.IsSuccessful)
                    diameter = boltProofTotal.SelectedBoltProofDiameter.ValueSI;
            }

            // Clamps the target into the rail's own diameter range. Example: the starting MaxValue
            // with bolts of 10 to 16 mm becomes 0.016.
            diameter = Math.Min(maxBoltDiameter, diameter);
            diameter = Math.Max(minBoltDiameter, diameter);
            var railProof = selectedRail.Proof.getAs<IRailProofEOTA>();

            // The fire range and then the fatigue range clamp the target further, each only when
            // both of its bounds exist. Where the ranges do not overlap, the later clamp decides.
            if (railProof.FireExposureRailProofTotal != null
                && railProof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful != null
                && railProof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful != null)
            {
                diameter = Math.Min(Convert.ToDouble(railProof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI), diameter);
                diameter = Math.Max(Convert.ToDouble(railProof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI), diameter);
            }

            if (railProof.FatigueLoadingRailProofTotal != null
                && railProof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful != null
                && railProof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful != null)
            {
                diameter = Math.Min(Convert.ToDouble(railProof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI), diameter);
                diameter = Math.Max(Convert.ToDouble(railProof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI), diameter);
            }

            // Get Diameter from file
            if (!position.Bolt.Diameter[Linear.mm].Equals(Double.NaN) && position.Bolt.Diameter[Linear.mm] > 0.0001 && selectedRail.Bolts.Any(n => Math.Abs(n.Geometry.Diameter.get_Value(Linear.mm) - position.Bolt.Diameter[Linear.mm]) < 0.001))
            {
                // This runs only when the stored diameter is not NaN, not about zero, and a rail
                // bolt has it within 0.001 mm. Double.Equals returns true for NaN compared with
                // NaN, so that test catches an unset value.
                diameter = position.Bolt.Diameter[Linear.m];
            }

            //First try using the result of the calculation model
            for (int i = 0; i < selectedRail.Bolts.Count; i++)
            {
                // A bolt named as in the stored results is taken as it is and ends the method,
                // ignoring the diameter worked out above.
                if (selectedRail.Bolts[i].Name == position.Results.Bolts)
                {
                    SelectedBolt = selectedRail.Bolts[i];
                    return;
                }
            }

            // Only the first bolt, in list order, whose diameter is at or above the target (1e-07
            // m tolerance) is examined. The loop ends after it whether or not a bolt was chosen.
            for (int i = 0; i < selectedRail.Bolts.Count; i++)
            {
                if (diameter < 0 || selectedRail.Bolts[i].Geometry.Diameter.ValueSI - diameter > -1e-07)
                {
                    if (l < 0 || Math.Abs(selectedRail.Bolts[i].Geometry.Length.ValueSI - l) < 1e-07)
                    {
                        // Proofs are gathered at the target diameter itself, with the same filters
                        // as above, and not at this bolt's diameter.
                        var boltProofPerDiameter = boltProofTotal.BoltProofsPerLoad.Select(n => n.BoltProofs
                            .Where(m =>
                                m.Bolt.Rail.Profile.Name == selectedRail.Profile.Name
                                && Math.Abs(m.Bolt.Geometry.Diameter.ValueSI - diameter) < 0.00001
                                && CompareBoltMaterialWithPositionBoltMaterial(m.Bolt)
                                && selectedRail.Bolts.Where(k => k.Name == m.Bolt.Name).Any()).ToList()).ToList();

                        var diameterStrengths = boltProofPerDiameter
                                                .SelectMany(bProof => bProof, (bProof, bProof2) => new { bProof, bProof2 })
                                                .Select(bProof => bProof.bProof2.Bolt.Values.StrengthClass).Distinct().OfType<EBoltStrengthClass>().ToList();
                        // A strength class qualifies when it has proofs and none of them fails the
                        // bolt proof in any load case; the lips result is not checked here. The
                        // first passing bolt of that class is then looked up by name in the rail's
                        // list.
                        foreach (var mat in diameterStrengths)
                        {
                            if (boltProofPerDiameter
                                .SelectMany(bProof => bProof, (bProof, bProof2) => new { bProof, bProof2 })
                                .Where(a => a.bProof2.Bolt.Values.StrengthClass == mat).Any())
                                if (!boltProofPerDiameter
                                    .SelectMany(bProof => bProof, (bProof, bProof2) => new { bProof, bProof2 })
                                    .Where(a => a.bProof2.Bolt.Values.StrengthClass == mat && (!a.bProof2.IsSuccessful))
                                    .Any())
                                {
                                    var bolt = boltProofPerDiameter
                                                .SelectMany(bProof => bProof, (bProof, bProof2) => new { bProof, bProof2 })
                                                .Where(a => a.bProof2.Bolt.Values.StrengthClass == mat && a.bProof2.IsSuccessful)
                                                .Select(a => a.bProof2.Bolt).First();
                                    SelectedBolt = selectedRail.Bolts.Where(b => b.Name == bolt.Name).FirstOrDefault();
                                    break;
                                }
                        }

                        if (SelectedBolt != null)
                            break;

                        // If no strength class qualifies, a stored diameter still picks the first
                        // rail bolt of the target diameter.
                        if (!position.Bolt.Diameter[Linear.mm].Equals(Double.NaN) && position.Bolt.Diameter[Linear.mm] > 0.0001)
                        {
                            var boltsForDiameter = selectedRail.Bolts.Where(n => Math.Abs(n.Geometry.Diameter.ValueSI - diameter) < 0.00001).ToList();
                            if (boltsForDiameter.Count > 0)
                                SelectedBolt = boltsForDiameter.First();
                        }
                        break;
                    }
                }
            }

            // Last resort when nothing above chose a bolt: the last bolt in the rail's list.
            if (selectedBolt == null && selectedRail.Bolts.Count > 0)
                SelectedBolt = selectedRail.Bolts[selectedRail.Bolts.Count - 1];
        }

        /// <summary>
        /// Copies the per-diameter lips-flexure results onto the matching bolt proofs, so
        /// IsLipsProofSuccessful is set before SetSelectBolt filters on it. It is skipped when
        /// there are no rails or the run was cancelled.
        /// </summary>
        private void SetBoltIsLipsProofSuccessful()
        {
            if (rails.Count == 0 || isCanceled)
                return;

            foreach (var rail in rails)
            {
                var diameters = (rail.Bolts).GetDiameter();
                var localFlexureOfLipsProofTotal = (rail.Proof as IRailProofEOTA).LocalFlexureOfLipsProofTotal;
                if (localFlexureOfLipsProofTotal != null)
                {
                    // Groups proofs by load case with the same filters as SetSelectBolt, but for
                    // this rail.
                    var bProofsPerLoadCases = boltProofTotal.BoltProofsPerLoad
                        .Select(n => n.BoltProofs
                                    .Where(m => m.Bolt.Rail.Profile.Name == rail.Profile.Name
                                                && CompareBoltMaterialWithPositionBoltMaterial(m.Bolt)
                                                && rail.Bolts.Where(k => k.Name == m.Bolt.Name).Any()).ToList()).ToList();
                    foreach (var diameter in diameters)
                    {
                        var diameterProofs = localFlexureOfLipsProofTotal.GetProofOfDiameter(diameter) as IList<ILocalFlexureOfLipsBoltProofEOTA>;
                        // Index i pairs the i-th lips proof of a diameter with the i-th load case.
                        // Every bolt proof of that diameter (within 0.001 mm) in that load case
                        // takes its result.
                        for (int i = 0; i < diameterProofs.Count; i++)
                        {
                            foreach (var m in bProofsPerLoadCases[i].Where(n => (Math.Abs(n.Bolt.Geometry.Diameter.get_Value(Linear.mm) - diameter.get_Value(Linear.mm)) < 0.001)))
                            {
                                m.IsLipsProofSuccessful = diameterProofs[i].IsSuccessful;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the rail in this order: the rail named in the stored results, else the first
        /// rail in sorted order whose proof passed, else the last rail. The bolt is then chosen for
        /// that rail.
        /// </summary>
        private void SelectRailAndBolt()
        {
            // This method initializes IsLipsProofSuccessful 
            SetBoltIsLipsProofSuccessful();

            // With no candidate rails both selections are cleared and no bolt selection runs.
            if (rails.Count == 0)
            {
                SelectedRail = null;
                SelectedBolt = null;
                return;
            }

            SelectedRail = null;
            if (!string.IsNullOrEmpty(position.Results.Rail))
            {
                SelectedRail = rails.Where(n => (n.Name == position.Results.Rail)).FirstOrDefault();
            }
            if (SelectedRail == null)
            {
                SelectedRail = rails.Where(n => n.Proof.IsSuccessful).FirstOrDefault();
            }
            if (selectedRail == null)
                SelectedRail = rails[rails.Count - 1];

            SetSelectBolt();
        }

        /// <summary>
        /// The worker body runs its stages in a fixed order. Cancellation is checked before Init,
        /// between Init and Calculate, and before selection, and it sets e.Cancel so completion
        /// raises no calculated event. Progress goes to 25 here, then 37 and 50 in Init, towards 75
        /// in Calculate, and to 100 at the end.
        /// </summary>
        protected void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            backgroundWorker.ReportProgress(25);

            // There is a call in this thread (modul "ValidationsWithWrongNumberFormat") that does not recognize it as invariant. For this reason, we set it

            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;

            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            Init();

            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            Calculate();

            backgroundWorker.ReportProgress(75);
            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Selection runs on the worker thread, so the SelectedBolt change events are raised
            // from that thread.
            SelectRailAndBolt();
            backgroundWorker.ReportProgress(100);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isBusy = false;
            isCleared = false;
            // A cancelled run still clears isBusy but raises no calculated event. A failed run is
            // logged, its partial results are cleared and the calculation service is cancelled,
            // so the run ends there as a cancelled one.
            if (e.Error != null)
            {
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.Error, e.Error);
                Clear();
                // The calculation service is asked to cancel only if one is registered.
                applicationService.GetService<ICalculationService>()?.Cancel();
            }
            else if (!e.Cancelled)
                fireCalculated();
        }

        /// <summary>
        /// Forwards the worker's progress, from 25 up to 100, to the listeners notified by
        /// fireProgressChanged.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            fireProgressChanged(e);
        }

        /// <summary>
        /// Points the fire proof at the selected bolt's diameter, or clears its selection with null
        /// when no bolt is selected. Nothing happens without a selected rail that has a fire proof
        /// total.
        /// </summary>
        private void SetFireExposureRailProof()
        {
            if ((selectedRail != null) && (selectedRail.Proof as IRailProofEOTA).FireExposureRailProofTotal != null)
            {
                if (selectedBolt != null)
                {
                    (selectedRail.Proof as IRailProofEOTA).FireExposureRailProofTotal.SetSelectedProofPerDiameter(selectedBolt.Geometry.Diameter);
                }
                else
                    (selectedRail.Proof as IRailProofEOTA).FireExposureRailProofTotal.SetSelectedProofPerDiameter(null);
            }
        }
        /// <summary>
        /// Points the fatigue proof at the selected bolt's diameter, or clears its selection with
        /// null when no bolt is selected. Nothing happens without a selected rail that has a
        /// fatigue proof total.
        /// </summary>
        private void SetFatigueLoadingRailProof()
        {
            if ((selectedRail != null) && (selectedRail.Proof as IRailProofEOTA).FatigueLoadingRailProofTotal != null)
            {
                if (selectedBolt != null)
                {
                    (selectedRail.Proof as IRailProofEOTA).FatigueLoadingRailProofTotal.SetSelectedProofPerDiameter(selectedBolt.Geometry.Diameter);
                }
                else
                    (selectedRail.Proof as IRailProofEOTA).FatigueLoadingRailProofTotal.SetSelectedProofPerDiameter(null);
            }
        }
    }
}
