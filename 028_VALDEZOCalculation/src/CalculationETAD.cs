/*
 * Runs the ETAD design check for one rail location on a BackgroundWorker. It picks candidate
 * rails, drops rails that fail key validation checks, proves bolts across all rails, then proves
 * bolts, fire, fatigue and movement loads per rail. Last it selects a rail and a bolt for display.
 * Start blocks and pumps Windows Forms messages until the worker ends. DoWork runs Init, Calculate
 * and SelectRailAndBolt in that order, checks for cancellation between them and reports progress
 * from 25 to 100. The strategy objects and boltProofTotal are built once in the constructor and
 * reused on every run, so their results are rebuilt on each run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Calculation.Strategies;
using SellaVia.Math;
using VALDEZO.Validation;
using System.Globalization;
using System.Threading;
using VALDEZO.Calculation.EOTA;

namespace VALDEZO.Calculation
{
    /// <summary>
    /// The base class supplies backgroundWorker, position, rails, the selected rail and bolt, the
    /// busy and cancel flags and the fire* notification helpers that this class drives.
    /// </summary>
    class CalculationETAD :  
        CalculationBase, 
        Contracts.ICalculationETAD
    {
        // Attributes
        IMovementLoadsStrategy movementLoadsStrategy;
        /// <summary>
        /// Gets MaxLoadMovement and IntermediateStepWidth from Init, like movementLoadsStrategy, so
        /// both sweep the same load corridor.
        /// </summary>
        IBendingResistanceStrategy bendingResistanceStrategy;
        ILocalFlexureOfChannelLipsStrategy localFlexureOfChannelLipsStrategy;
        /// <summary>
        /// Held as the concrete type so that SetSelectBolt can read BoltProofsPerLoad,
        /// SelectedBoltProof and the min/max diameter results, which the IBoltProofTotal property
        /// does not expose.
        /// </summary>
        BoltProofTotalETAD boltProofTotal;
        /// <summary>
        /// Used twice per run: in Init to drop rails with blocking messages, and again in RailProof
        /// after each rail has its bolts.
        /// </summary>
        IRailValidationProofStrategy validationProofStrategy;
        IFatigueLoadingRailProofStrategy fatigueLoadingRailProofStrategy;
        IFireExposureRailProofStrategy fireExposureRailProofStrategy;
        /// <summary>
        /// Captured on the calling thread in Start and applied to the worker thread in DoWork, so
        /// number and text formatting match the caller.
        /// </summary>
        CultureInfo cultureInfo;
        List<ICalculationServiceListener> CalculationServiceListenerList = new List<ICalculationServiceListener>();

        private delegate void Delegate(INotifyPropertyChangedList<IDesignLoad> loads);
  
        // Constructors
        public CalculationETAD(IApplicationService applicationService, int railLocationIndex)
            : base(applicationService, railLocationIndex)
        {
            // The movement-load strategy gets its own AnchorProofStrategy instance, so anchor
            // checks done during the load sweep are separate from any other anchor proofs.
            boltProofTotal = new BoltProofTotalETAD(applicationService);
            movementLoadsStrategy = new MovementLoadsStrategy(applicationService, new AnchorProofStrategy(applicationService));
            bendingResistanceStrategy = new BendingResistanceStrategy(applicationService);
            localFlexureOfChannelLipsStrategy = new LocalFlexureOfChannelLipsStrategy(applicationService);
            validationProofStrategy = new RailValidationProofStrategyETAD(applicationService);
            fatigueLoadingRailProofStrategy = new FatigueLoadingRailProofStrategy(applicationService);
            fireExposureRailProofStrategy = new FireExposureRailProofStrategy(applicationService);

            // The handlers are attached once per instance, so repeated Start calls reuse them
            // without stacking duplicate subscriptions.
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        }

        // Properties
        public override Contracts.IBoltProofTotal BoltProofTotal
        {
            // The ETAD bolt proof total is the only bolt result object and serves every rail of
            // the run.
            get { return boltProofTotal; }
        }

        /// <summary>
        /// Setting the same bolt again does nothing and raises no events, because of the inequality
        /// check.
        /// </summary>
        public override IBolt SelectedBolt
        {
            get { return selectedBolt; }
            set
            {
                if (selectedBolt != value)
                {
                    IBolt oldVal = selectedBolt;
                    selectedBolt = value;
                    // The old selected proof is read before SetSelectedBoltProof runs, so the
                    // BoltProofTotal event can report the old and new proof together.
                    IBoltProofETAD oldBoltTotal = boltProofTotal.SelectedBoltProof;
                    if (selectedBolt != null)
                        boltProofTotal.SetSelectedBoltProof(selectedBolt);
                    else
                        boltProofTotal.SetSelectedBoltProof(null);

                    
                    // The fire and fatigue totals of the selected rail keep one proof per bolt
                    // diameter, so they are re-pointed to the new bolt's diameter, or to null when
                    // the bolt is cleared.
                    SetFireExposureRailProof();
                    SetFatigueLoadingRailProof();

                    // Two notifications go out: one for the bolt and one for the selected bolt
                    // proof, which may have changed with it.
                    this.firePropertyChanged<IBolt>("SelectedBolt", oldVal, value);
                    this.firePropertyChanged<IBoltProofETAD>("BoltProofTotal", oldBoltTotal, boltProofTotal.SelectedBoltProof);
                }
            }
        }

        public override bool IsSuccessful
        {
            // A run only counts as passed when a rail is selected and both that rail's proof and
            // the overall bolt proof passed; with no rail the result is false.
            get { return SelectedRail != null && 
                SelectedRail.Proof.IsSuccessful && 
                BoltProofTotal.IsSuccessful; }
        }

        // Methods
        public override void Start()
        {
            // Guards against re-entry: the DoEvents loop below can process UI input that calls
            // Start again while a run is still going.
            if (IsBusy)
                return;

            // Saved here because DoWork runs on another thread and copies this culture onto it.
            cultureInfo = Thread.CurrentThread.CurrentCulture;

            isBusy = true;
            isCanceled = false;

            // Previous results are cleared before listeners hear fireStarted, so they do not see
            // stale values.
            Clear();
            fireStarted();
            backgroundWorker.RunWorkerAsync();

            // Start does not return until the worker finishes. DoEvents keeps the message loop
            // running, so ProgressChanged and RunWorkerCompleted, which BackgroundWorker raises on
            // the thread that started it, can reach that thread during the wait.
            while (backgroundWorker.IsBusy)
            {
                // If cancellation is requested, Start returns at once while the worker may still
                // be running. isBusy stays true until the completed handler resets it.
                if (backgroundWorker.CancellationPending)
                    break;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It prepares the load-corridor sweep settings, builds the
        /// candidate rail list and removes rails whose validation already rules them out. It ends
        /// at progress 50.
        /// </summary>
        private void Init()
        {
            var service = applicationService.GetService<IPlusService>();
            // The 40/22 and 50/30 profiles are renamed with a trailing "P" unless the IPlusService
            // is present, enabled and its ShowInternalRailsOption is set. The exact Equals test
            // stops a second run from appending "P" again, because "40/22P" no longer matches.
            if (service == null || !service.Enabled || !service.ShowInternalRailsOption.Value)
            {
                if (position.Rail.Profil.Equals("40/22") || position.Rail.Profil.Equals("50/30"))
                {
                    // viewController is disabled only for the duration of the profile rename and
                    // re-enabled right after.
                    viewController.Enabled = false;
                    position.Rail.Profil += "P";
                    viewController.Enabled = true;
                }
            }

            // Both sweeping strategies receive the same corridor settings in millimetres. Any
            // corridor type not listed leaves the values from the previous run in place.
            switch (position.Loads.LoadCorridor.LoadCorridorType)
            {
                case ELoadCorridorType.DefinedAdjustment:
                    movementLoadsStrategy.MaxLoadMovement = position.Loads.LoadCorridor.maxLoadMovement[Linear.mm];
                    movementLoadsStrategy.IntermediateStepWidth = position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm];
                    bendingResistanceStrategy.MaxLoadMovement = position.Loads.LoadCorridor.maxLoadMovement[Linear.mm];
                    bendingResistanceStrategy.IntermediateStepWidth = position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm];
                    break;
                // With full variability the movement is unbounded and sampled every 10 mm.
                case ELoadCorridorType.FullVariability:
                    movementLoadsStrategy.MaxLoadMovement = double.MaxValue;
                    movementLoadsStrategy.IntermediateStepWidth = 10.0;
                    bendingResistanceStrategy.MaxLoadMovement = double.MaxValue;
                    bendingResistanceStrategy.IntermediateStepWidth = 10.0;
                    break;
                // Precise positioning means no movement, so both limit and step are zero.
                case ELoadCorridorType.PrecisePositioning:
                    movementLoadsStrategy.MaxLoadMovement = 0.0;
                    movementLoadsStrategy.IntermediateStepWidth = 0.0;
                    bendingResistanceStrategy.MaxLoadMovement = 0.0;
                    bendingResistanceStrategy.IntermediateStepWidth = 0.0;
                    break;
            }

            // Rails already in the calculation model take precedence; the factory is asked only
            // when the model has none. Both paths pass through Where(...).ToList() below, which
            // makes a new list, so later removals do not touch CalculationModel.Rails.
            if (CalculationModel.Rails != null && CalculationModel.Rails.Count > 0)
                rails = CalculationModel.Rails;
            else
                rails = new List<IRail>(factoryService.createRails());
            // DLIB-1918
            if (position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading)
                rails = rails.Where(n => { return !System.Text.RegularExpressions.Regex.Match(n.Name, "52/34 *- *(?! *Q)").Success; }).ToList();
            else
                rails = rails.Where(n => { return !System.Text.RegularExpressions.Regex.Match(n.Name, "52/34 *- *Q").Success; }).ToList();

            // Clears the per-anchor maximum proofs left from an earlier run before any proof adds
            // to them. Each anchor proof is cast to IAnchorProofETAD.
            foreach (IRail rail in rails)
            {
                foreach (IAnchor anchor in rail.Anchors)
                {
                    ((IAnchorProofETAD)anchor.Proof).MaxProofs.Clear();
                }
            }

            // Rails to drop are collected first and removed after the loop, because removing from
            // rails while iterating it with foreach would throw.
            List<IRail> delRail = new List<IRail>();
            foreach (IRail rail in rails)
            {
                // A rail is dropped when its validation reports the minComponentThickness or
                // LongitudinalForceIsNotPermitted message. Other messages keep the rail in the
                // list.
                validationProofStrategy.Proof(position, rail, CalculationModel);
                if (rail.Proof.getAs<IRailProofETAD>().ValidationProof.MessageList.Any(n => { return n.ID == (int)VALDEZO.Calculation.Common.EValidationMessageID.minComponentThickness || n.ID == (int)VALDEZO.Calculation.Common.EValidationMessageID.LongitudinalForceIsNotPermitted; }))
                    delRail.Add(rail);
            }
            // DLIB-614 Delete Rail without loads and constraint in load corridor
            delRail.ForEach(n => rails.Remove(n));

            // Progress steps to 37 and then 50. Calculate continues counting from 50.
            backgroundWorker.ReportProgress(37);


            backgroundWorker.ReportProgress(50);
        }

        /// <summary>
        /// Proves bolts once across all rails, then handles each rail in turn: CSV header, bolt set
        /// and bolt-dependent proofs, then rail validation and movement loads. It spreads progress
        /// evenly between 50 and 75.
        /// </summary>
        private void Calculate()
        {
            // Each rail has two progress steps that share 25 points. For example, 5 rails give 25
            // / 10 = 2.5 per step, so pVal goes 52.5, 55, … 75 and reports 52, 55, … 75 after int
            // truncation. Max(1, …) avoids a division by zero when no rails are left.
            double progress = 25f / (2 * Math.Max(1, rails.Count));
            double pVal = 50.0;

            // The overall bolt proof runs on the rail list before BoltPerRailProof replaces each
            // rail's Bolts below.
            BoltProof();

            for (int i = 0; i < rails.Count; i++)
            {
                // isCanceled is checked only at the start of each pass, so a rail that has started
                // is always finished.
                if (isCanceled)
                    break;

                CSVProtocol(rails[i]);
                BoltPerRailProof(rails[i]);
                pVal += progress;
                backgroundWorker.ReportProgress((int)pVal);

                RailProof(rails[i]);
                pVal += progress;
                backgroundWorker.ReportProgress((int)pVal);
            }
        }

        /// <summary>
        /// Fills boltProofTotal for the current position, rail list and model. SetSelectBolt later
        /// reads its per-load proofs and diameter results.
        /// </summary>
        private void BoltProof()
        {
            boltProofTotal.Calculate(position, rails, CalculationModel);
        }

        /// <summary>
        /// Rebuilds the rail's bolt list for the design code and bolt material, then runs every
        /// proof that depends on bolt diameters. The fatigue and fire results it leaves on the rail
        /// proof are what SetSelectBolt later uses to bound the chosen diameter.
        /// </summary>
        private void BoltPerRailProof(IRail rail)
        {
            // Without a clamping length the factory receives null in its place. Otherwise the
            // length is passed in millimetres and wrapped in a new Linear.
            if (!position.Bolt.IsClampingLength)
            {
                // The "as" cast gives null instead of throwing if the factory result is not an
                // IList<IBolt>.
                rail.Bolts = factoryService.createBolts(
                    position.Common.DesignCode, 
                    rail, 
                    position.Bolt.Material, 
                    null) as IList<IBolt>;
            }
            else
            {
                Linear clampingLength = Linear.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                rail.Bolts = factoryService.createBolts(
                    position.Common.DesignCode, 
                    rail, 
                    position.Bolt.Material,
                    clampingLength) as IList<IBolt>;
            }

            var bolts = rail.Bolts;
            // The diameter list is computed once and shared by the local flexure, fire and fatigue
            // strategies.
            var diameters = factoryService.getDiameters(bolts);
            localFlexureOfChannelLipsStrategy.Proof(rail, diameters, CalculationModel);
            bendingResistanceStrategy.Proof(rail, CalculationModel);
            fireExposureRailProofStrategy.Proof(rail, diameters, CalculationModel);
            fatigueLoadingRailProofStrategy.Proof(rail, diameters, CalculationModel);
        }

        /// <summary>
        /// Validation runs again here, now that the rail has its bolts, and the movement-load sweep
        /// set up in Init follows it.
        /// </summary>
        private void RailProof(IRail rail)
        {
            validationProofStrategy.Proof(position, rail, CalculationModel);
            movementLoadsStrategy.Proof(rail, CalculationModel);
        }



        /// <summary>
        /// Returns the smallest and largest bolt diameter of the rail in millimetres, or -1 for
        /// both when the rail has no diameters. For example, diameters 10, 16 and 12 give min 10
        /// and max 16.
        /// </summary>
        private void SetMinMaxBoltDiamaterOfRail(IRail rail, out double minBoltDiameter, out double maxBoltDiameter)
        {
            IList<Linear> diameters = factoryService.getDiameters(rail.Bolts) as IList<Linear>;
            minBoltDiameter = -1;
            maxBoltDiameter = -1;
            if (diameters.Count == 0)
                return;
            minBoltDiameter = diameters[0][Linear.mm];
            maxBoltDiameter = diameters[0][Linear.mm];
            for (int i = 1; i < diameters.Count; i++)
            {
                if (minBoltDiameter > diameters[i][Linear.mm])
                    minBoltDiameter = diameters[i][Linear.mm];
                if (maxBoltDiameter < diameters[i][Linear.mm])
                    maxBoltDiameter = diameters[i][Linear.mm];
            }
        }

        /// <summary>
        /// A4 and HCR count as interchangeable. A position set to A4 accepts an HCR bolt and the
        /// other way round, while every other material must match exactly.
        /// </summary>
        private bool CompareBoltMaterialWithPositionBoltMaterial(IBolt bolt)
        {
            switch (position.Bolt.Material)
            {
                case EBoltMaterial.A4:
                case EBoltMaterial.HCR:
                    if (bolt.Values.Material == EBoltMaterial.A4 || bolt.Values.Material == EBoltMaterial.HCR)
                        return true;
                    break;
                default:
                    break;
            }
            return bolt.Values.Material == position.Bolt.Material;
        }

        /// <summary>
        /// Picks the bolt shown for the selected rail. It finds a target diameter from the passing
        /// bolt proofs and narrows it to the rail's range and then the fire and fatigue ranges. A
        /// diameter set by the user replaces it. A bolt saved by name in the results wins outright,
        /// and the last bolt of the rail is the fallback.
        /// </summary>
        protected override void SetSelectBolt()
        {
            // MaxValue as the start means "largest possible"; the rail clamp below turns it into
            // the rail's largest diameter when no proof narrows it.
            double diameter = double.MaxValue;
            double length = -1.0;
            // Assigned through the property, so the old selection's proof, fire and fatigue
            // selections are cleared and listeners are told before a new bolt is picked.
            SelectedBolt = null;

            double minBoltDiameter = -1.0;
            double maxBoltDiameter = -1.0;
            // The helper returns millimetres, and the division by 1000 gives metres, the unit the
            // ValueSI comparisons below use. With no diameters the -1 becomes -0.001, and both
            // clamps then force the target to -0.001.
            SetMinMaxBoltDiamaterOfRail(selectedRail, out minBoltDiameter, out maxBoltDiameter);
            minBoltDiameter /= 1000.0;
            maxBoltDiameter /= 1000.0;

            // Only proofs whose bolt matches the position material (see
            // CompareBoltMaterialWithPositionBoltMaterial) and exists by name on the selected rail
            // are considered, grouped per design load.
            if (boltProofTotal.MinBoltDiameterforProofIsSuccessful != null)
            {
                List<List<IBoltProofETAD>> totalBoltProof = boltProofTotal.BoltProofsPerLoad.Select(n => n.BoltProofs.Where(m =>
                    CompareBoltMaterialWithPositionBoltMaterial(m.Bolt) &&
                    selectedRail.Bolts.Where(k => k.Name == m.Bolt.Name).Any()).ToList()).ToList();
                // Distinct diameters of passing proofs, in ascending order, so the first diameter
                // that qualifies below is the smallest.
                var totalDiameters = totalBoltProof.SelectMany(bProof => bProof)
                    .Where(a => a.IsSuccessful == true)
                    .Select(a => a.Bolt.Geometry.Diameter.ValueSI).Distinct().OrderBy(n => n);
                var totalMats = totalBoltProof.SelectMany(bProof => bProof)
                    .Select(a => a.Bolt.Values.StrengthClass).OfType<EBoltStrengthClass>().Distinct().ToList();
                // A diameter qualifies when at least one strength class has proofs at that
                // diameter and none of them failed under any load. Example: at 10 mm, class A
                // passes every load and class B fails one, so 10 mm is chosen through class A.
                foreach (var dia in totalDiameters)
                {
                    bool stop = false;
                    foreach (var mat in totalMats)
                    {
                        if (totalBoltProof.SelectMany(bProof => bProof)
                            .Where(a => Math.Abs(a.Bolt.Geometry.Diameter.ValueSI - dia) < 0.000001
                                && a.Bolt.Values.StrengthClass == mat)
                            .Select(a => a)
                            .Any())
                            if (!totalBoltProof.SelectMany(bProof => bProof)
                              .Where(a => Math.Abs(a.Bolt.Geometry.Diameter.ValueSI - dia) < 0.000001
                                  && a.Bolt.Values.StrengthClass == mat && a.IsSuccessful == false)
                              .Select(a => a)
                              .Any())
                            {
                                diameter = dia;
                                stop = true;
                                break;
                            }
                    }
                    if (stop)
                        break;
                }
            }
            // When a bolt proof is still selected and the overall bolt proof failed, its diameter
            // replaces the one just found.
            if (boltProofTotal.SelectedBoltProof != null && !boltProofTotal.IsSuccessful) { 
                diameter = boltProofTotal.SelectedBoltProofDiameter.ValueSI;
            }
            // Bounded to the rail's range in metres. Example: range 0.008–0.016 and target
            // MaxValue give 0.016. Because Max is applied last, the minimum wins if the bounds
            // conflict.
            diameter = Math.Min(maxBoltDiameter, diameter);
            diameter = Math.Max(minBoltDiameter, diameter);

            // The fire and fatigue ranges are applied in turn, each only when that total exists
            // and has both a min and a max. Each later clamp can move the value out of the earlier
            // range.
            var proof = selectedRail.Proof.getAs<IRailProofETAD>();
            if (proof.FireExposureRailProofTotal != null && proof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful != null
                && proof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful != null)
            {
                diameter = Math.Min(proof.FireExposureRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI, diameter);
                diameter = Math.Max(proof.FireExposureRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI, diameter);
            }
            if (proof.FatigueLoadingRailProofTotal != null && proof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful != null
              && proof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful != null)
            {
                diameter = Math.Min(proof.FatigueLoadingRailProofTotal.MaxBoltDiameterforProofIsSuccessful.ValueSI, diameter);
                diameter = Math.Max(proof.FatigueLoadingRailProofTotal.MinBoltDiameterforProofIsSuccessful.ValueSI, diameter);
            }

            // A diameter entered on the position, not NaN and above 0.0001 mm, replaces all of the
            // above. It is read in metres to match ValueSI.
            if(!position.Bolt.Diameter[Linear.mm].Equals(double.NaN) && position.Bolt.Diameter[Linear.mm] > 0.0001)
                diameter = position.Bolt.Diameter[Linear.m];

            // A bolt stored by name in the position results is restored as it is, and no diameter
            // search runs.
            for (int i = 0; i < selectedRail.Bolts.Count; i++)
            {
                if (selectedRail.Bolts[i].Name == position.Results.Bolts)
                {
                    SelectedBolt = selectedRail.Bolts[i];
                    return;
                }
            }

            // Only the first rail bolt whose diameter is at least the target (within 1e-7 m) is
            // handled, because of the break at the end of that branch. A negative target accepts
            // the first bolt.
            for (int j = 0; j < selectedRail.Bolts.Count; j++)
            {
                if ((diameter < 0) || (selectedRail.Bolts[j].Geometry.Diameter.ValueSI - diameter > -0.0000001))
                {
                    if ((length < 0) || Math.Abs(selectedRail.Bolts[j].Geometry.Length.ValueSI - length) < 0.0000001)
                    {
                        // The proofs are narrowed to those at exactly the target diameter (within
                        // 1e-5 m), and the same material and rail filters apply as above.
                        var totalBoltProof = boltProofTotal.BoltProofsPerLoad.Select(n => n.BoltProofs.Where(m => 
                            Math.Abs(m.Bolt.Geometry.Diameter.ValueSI - diameter) < 0.00001 && 
                            CompareBoltMaterialWithPositionBoltMaterial(m.Bolt) && 
                            selectedRail.Bolts.Where(k => k.Name == m.Bolt.Name).Any()).ToList()).ToList();
                        var totalMats = totalBoltProof.SelectMany(bProof => bProof)
                            .Select(a => a.Bolt.Values.StrengthClass).OfType<EBoltStrengthClass>().Distinct().ToList();
                        foreach (var mat in totalMats)
                        {
                            if (totalBoltProof.SelectMany(bProof => bProof)
                                .Where(a => a.Bolt.Values.StrengthClass == mat)
                                .Select(a => a).Any())
                                if (!totalBoltProof.SelectMany(bProof => bProof)
                                    .Where(a => a.Bolt.Values.StrengthClass == mat && a.IsSuccessful == false)
                                    .Select(a => a).Any())
                                {
                                    // Takes the first passing proof of the first strength class
                                    // that passed every load. The rail's own bolt with the same
                                    // name is what gets selected.
                                    var bolt = totalBoltProof.SelectMany(bProof => bProof)
                                        .Where(a => a.Bolt.Values.StrengthClass == mat && a.IsSuccessful == true)
                                        .Select(a => a.Bolt).First();
                                    SelectedBolt = selectedRail.Bolts.Where(b => b.Name == bolt.Name).FirstOrDefault();
                                    break;
                                }
                        }

                        // If no class passed and the user fixed a diameter, the first rail bolt
                        // with that diameter is taken even though its proofs did not all pass.
                        if (selectedBolt == null)
                        {
                            if (!position.Bolt.Diameter[Linear.mm].Equals(double.NaN) && position.Bolt.Diameter[Linear.mm] > 0.0001)
                            {
                                var bolts = selectedRail.Bolts.Where(n => Math.Abs(n.Geometry.Diameter.ValueSI - diameter) < 0.00001).ToList();
                                if (bolts.Count > 0)
                                    SelectedBolt = bolts.First();
                            }
                        }
                        break;
                    }
                }
            }

            // Last resort when nothing was picked: the rail's last bolt. A rail with no bolts
            // leaves the selection null.
            if (selectedBolt == null && selectedRail.Bolts.Count > 0)
                SelectedBolt = selectedRail.Bolts[selectedRail.Bolts.Count - 1];
        }

        /// <summary>
        /// Runs last in DoWork. It picks the rail to show and then its bolt. An empty rail list
        /// clears both selections.
        /// </summary>
        private void SelectRailAndBolt()
        {
            if (rails.Count == 0)
            {
                SelectedRail = null;
                SelectedBolt = null;
                return;
            }

            // Cleared first so the lookups below start from no selection and the property setter
            // runs for each new choice.
            SelectedRail = null;

            // The rail saved in the results is reselected by name when it is still in the filtered
            // list.
            if (!string.IsNullOrEmpty(position.Results.Rail))
                SelectedRail = rails.Where(n => n.Name == position.Results.Rail).FirstOrDefault();

            // The first rail whose proof passed comes next, and the last rail in the list is the
            // fallback.
            if (SelectedRail == null)
                SelectedRail = rails.Where(n => n.Proof.IsSuccessful).FirstOrDefault();

            if (SelectedRail == null)
                SelectedRail = rails[rails.Count - 1];

            // The bolt choice depends on selectedRail, so it must run after the rail is set.
            SetSelectBolt();
        }


        #region IBackgroundWorker
        /// <summary>
        /// Runs on the worker thread. Cancellation is checked before Init, before Calculate and
        /// before the rail and bolt selection, and a cancelled run sets e.Cancel so the completed
        /// handler skips fireCalculated.
        /// </summary>
        protected void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            backgroundWorker.ReportProgress(25);

            // Both the format culture and the UI culture come from the caller's CurrentCulture
            // captured in Start.
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;


            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Init reports 37 and 50, and Calculate moves progress up to 75.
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

            // Selection runs only after every rail has been proved, because it reads each rail's
            // proof result and the per-load bolt proofs.
            SelectRailAndBolt();

            backgroundWorker.ReportProgress(100);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isBusy = false;
            isCleared = false;

            // Results are announced only for a run that was not cancelled and did not fail. isBusy
            // is reset in every case, so Start can run again. A failed run is logged, its partial
            // results are cleared and the calculation service is cancelled, so the run ends
            // there as a cancelled one.
            if (e.Error != null)
            {
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.Error, e.Error);
                Clear();
                applicationService.GetService<ICalculationService>()?.Cancel();
            }
            else if (!e.Cancelled)
            {
                fireCalculated();
            }
        }

        /// <summary>
        /// Forwards worker progress, from 25 to 100, to the class's own listeners.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            fireProgressChanged(e);
        }
        #endregion

        /// <summary>
        /// Selects the fire per-diameter proof that matches the current bolt, or none when no bolt
        /// is selected. Nothing happens without a selected rail or a fire total.
        /// </summary>
        private void SetFireExposureRailProof()
        {
            if (selectedRail != null && ((IRailProofETAD)selectedRail.Proof).FireExposureRailProofTotal != null)
            {
                if (selectedBolt != null)
                {
                    ((IRailProofETAD)selectedRail.Proof).FireExposureRailProofTotal.SetSelectedProofPerDiameter(selectedBolt.Geometry.Diameter);
                }
                else
                {
                    ((IRailProofETAD)selectedRail.Proof).FireExposureRailProofTotal.SetSelectedProofPerDiameter(null);
                }
            }
        }

        /// <summary>
        /// Same as the fire variant, but for the fatigue per-diameter proof of the selected rail.
        /// </summary>
        private void SetFatigueLoadingRailProof()
        {
            if (selectedRail != null && ((IRailProofETAD)selectedRail.Proof).FatigueLoadingRailProofTotal != null)
            {
                if (selectedBolt != null)
                {
                    ((IRailProofETAD)selectedRail.Proof).FatigueLoadingRailProofTotal.SetSelectedProofPerDiameter(selectedBolt.Geometry.Diameter);
                }
                else
                {
                    ((IRailProofETAD)selectedRail.Proof).FatigueLoadingRailProofTotal.SetSelectedProofPerDiameter(null);
                }
            }
        }

        /// <summary>
        /// Writes a per-rail header block to the CSV report: a blank line, the rail name in angle
        /// brackets, a row of group captions, a blank line, one row of column names and one row of
        /// units. Nothing is written when the service is missing or disabled.
        /// </summary>
        private void CSVProtocol(IRail rail)
        {
            var csvService = applicationService.GetService<ICSVReportingService>();
            if (csvService == null || !csvService.Enabled)
                return;
            csvService.AppendLine();
            csvService.AppendLine(string.Format("<{0}>", rail.Name));
            // Group captions span their columns through runs of empty cells, and every cell ends
            // with ";".
            csvService.AppendLine("Anker;;;;Zug;;;;;;;;;;;;;;;;Querzug;;;;;;;;;;;;;;;;;;;Interaktion;;;;;" +
                            "Last parallel zum Rand;;;;;;;;;;;;;;Brandbeanspruchung;;;;;;;Ermüdungsbeanspruchung;;;" +
                            "Bewehrung-ETA;;;;;;;;;;;;;;;;;;;;;;Bewehrung-CEN;;;;;;;;;;;;;;;");
            csvService.AppendLine();
            // The column names run in the order of the group captions. Several names such as a,
            // aMax, d, ds and z appear twice, once in each of the last two groups.
            csvService.Append(string.Format("{0};", "anchorIndex"));
            csvService.Append(string.Format("{0};", "dx"));
            csvService.Append(string.Format("{0};", "NaEd"));
            csvService.Append(string.Format("{0};", "VaEd"));
            csvService.Append(string.Format("{0};", "Alfa_ch"));
            csvService.Append(string.Format("{0};", "Alfa_cN"));
            csvService.Append(string.Format("{0};", "Alfa_eN"));
            csvService.Append(string.Format("{0};", "Alfa_sN"));
            csvService.Append(string.Format("{0};", "Beta_N_c"));
            csvService.Append(string.Format("{0};", "Beta_N_cp"));
            csvService.Append(string.Format("{0};", "Beta_N_sc"));
            csvService.Append(string.Format("{0};", "C_cr_N"));
            csvService.Append(string.Format("{0};", "hef"));
            csvService.Append(string.Format("{0};", "N0Rk_c"));
            csvService.Append(string.Format("{0};", "NRd_c"));
            csvService.Append(string.Format("{0};", "NRd_cp"));
            csvService.Append(string.Format("{0};", "NRd_sc"));
            csvService.Append(string.Format("{0};", "Psi_reN"));
            csvService.Append(string.Format("{0};", "Psi_ucr_N"));
            csvService.Append(string.Format("{0};", "S_cr_N"));
            csvService.Append(string.Format("{0};", "Alfa_90V"));
            csvService.Append(string.Format("{0};", "Alfa_cV"));
            csvService.Append(string.Format("{0};", "Alfa_hV"));
            csvService.Append(string.Format("{0};", "Alfa_p"));
            csvService.Append(string.Format("{0};", "Alfa_sV"));
            csvService.Append(string.Format("{0};", "Beta_V_c"));
            csvService.Append(string.Format("{0};", "Beta_V_cp"));
            csvService.Append(string.Format("{0};", "Beta_V_sc"));
            csvService.Append(string.Format("{0};", "C_cr_V"));
            csvService.Append(string.Format("{0};", "c1'"));
            csvService.Append(string.Format("{0};", "H_cr_V"));
            csvService.Append(string.Format("{0};", "K5"));
            csvService.Append(string.Format("{0};", "Psi_reV"));
            csvService.Append(string.Format("{0};", "S_cr_V"));
            csvService.Append(string.Format("{0};", "NRk_c"));
            csvService.Append(string.Format("{0};", "V0Rk_c"));
            csvService.Append(string.Format("{0};", "VRd_c"));
            csvService.Append(string.Format("{0};", "VRd_cp"));
            csvService.Append(string.Format("{0};", "VRd_sc"));
            csvService.Append(string.Format("{0};", "BetaNc+BetaVc"));
            csvService.Append(string.Format("{0};", "BetaNc+BetaVcp"));
            csvService.Append(string.Format("{0};", "BetaNc^1.5+BetaVc^1.5"));
            csvService.Append(string.Format("{0};", "BetaNc^1.5+BetaVcp^1.5"));
            csvService.Append(string.Format("{0};", "BetaNsc^2+BetaVsc^2"));
            csvService.Append(string.Format("{0};", "Alfa_90V (90)"));
            csvService.Append(string.Format("{0};", "Alfa_cV (90)"));
            csvService.Append(string.Format("{0};", "Alfa_hV (90)"));
            csvService.Append(string.Format("{0};", "Alfa_p (90)"));
            csvService.Append(string.Format("{0};", "Alfa_sV (90)"));
            csvService.Append(string.Format("{0};", "Beta_V_c (90)"));
            csvService.Append(string.Format("{0};", "C_cr_V (90)"));
            csvService.Append(string.Format("{0};", "c1' (90)"));
            csvService.Append(string.Format("{0};", "H_cr_V (90)"));
            csvService.Append(string.Format("{0};", "K5 (90)"));
            csvService.Append(string.Format("{0};", "Psi_reV (90)"));
            csvService.Append(string.Format("{0};", "S_cr_V (90)"));
            csvService.Append(string.Format("{0};", "V0Rk_c (90)"));
            csvService.Append(string.Format("{0};", "VRd_c"));
            csvService.Append(string.Format("{0};", "BetaNRd_fi_a"));
            csvService.Append(string.Format("{0};", "BetaVRd_fi_a"));
            csvService.Append(string.Format("{0};", "BetaNdfia2_BetaVdfia2"));
            csvService.Append(string.Format("{0};", "Nad"));
            csvService.Append(string.Format("{0};", "NRd_fi_a"));
            csvService.Append(string.Format("{0};", "VRd_fi_a"));
            csvService.Append(string.Format("{0};", "Vad"));
            csvService.Append(string.Format("{0};", "BetaDeltaNRd_a"));
            csvService.Append(string.Format("{0};", "DeltaNad"));
            csvService.Append(string.Format("{0};", "DeltaNRd_a"));
            csvService.Append(string.Format("{0};", "a"));
            csvService.Append(string.Format("{0};", "aMax"));
            csvService.Append(string.Format("{0};", "BetaN_BetaV"));
            csvService.Append(string.Format("{0};", "BetaN_BetaV_re"));
            csvService.Append(string.Format("{0};", "BetaV"));
            csvService.Append(string.Format("{0};", "BetaV_re"));
            csvService.Append(string.Format("{0};", "cc"));
            csvService.Append(string.Format("{0};", "d"));
            csvService.Append(string.Format("{0};", "ds"));
            csvService.Append(string.Format("{0};", "dsL"));
            csvService.Append(string.Format("{0};", "eMax"));
            csvService.Append(string.Format("{0};", "es"));
            csvService.Append(string.Format("{0};", "fyk"));
            csvService.Append(string.Format("{0};", "n"));
            csvService.Append(string.Format("{0};", "neff"));
            csvService.Append(string.Format("{0};", "VRd_re"));
            csvService.Append(string.Format("{0};", "VRk_c_bond"));
            csvService.Append(string.Format("{0};", "VRk_c_hook"));
            csvService.Append(string.Format("{0};", "VRk_c_re"));
            csvService.Append(string.Format("{0};", "VRk_c_re_max"));
            csvService.Append(string.Format("{0};", "VRk_re"));
            csvService.Append(string.Format("{0};", "z"));
            csvService.Append(string.Format("{0};", "a"));
            csvService.Append(string.Format("{0};", "aMax"));
            csvService.Append(string.Format("{0};", "BetaA"));
            csvService.Append(string.Format("{0};", "BetaN_BetaA"));
            csvService.Append(string.Format("{0};", "cc"));
            csvService.Append(string.Format("{0};", "d"));
            csvService.Append(string.Format("{0};", "ds"));
            csvService.Append(string.Format("{0};", "dsL"));
            csvService.Append(string.Format("{0};", "eMax"));
            csvService.Append(string.Format("{0};", "es"));
            csvService.Append(string.Format("{0};", "fyk"));
            csvService.Append(string.Format("{0};", "neff"));
            csvService.Append(string.Format("{0};", "NhEd_re"));
            csvService.Append(string.Format("{0};", "NRd_a"));
            csvService.Append(string.Format("{0};", "z"));
            csvService.AppendLine();
            // The units row has 105 cells, the same as the name row, so each unit sits under its
            // name. Empty cells mark values without a unit.
            csvService.Append(string.Format("{0};", string.Empty));                         // "anchorIndex"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "dx"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "NaEd"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "VaEd"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_ch"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_cN"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_eN"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_sN"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Beta_N_c"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Beta_N_cp"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Beta_N_sc"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "C_cr_N"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "hef"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "N0Rk_c"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "NRd_c"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "NRd_cp"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "NRd_sc"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Psi_reN"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Psi_ucr_N"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "S_cr_N"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_90V"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_cV"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_hV"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_p"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_sV"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Beta_V_c"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Beta_V_cp"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Beta_V_sc"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "C_cr_V"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "c1'"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "H_cr_V"
            csvService.Append(string.Format("{0};", string.Empty));                         // "K5"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Psi_reV"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "S_cr_V"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "NRk_c"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "V0Rk_c"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "VRd_c"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "VRd_cp"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "VRd_sc"
            csvService.Append(string.Format("{0};", string.Empty));                         // "BetaNc+BetaVc"
            csvService.Append(string.Format("{0};", string.Empty));                         // "BetaNc+BetaVcp"
            csvService.Append(string.Format("{0};", string.Empty));                         // "BetaNc^1.5+BetaVc^1.5"
            csvService.Append(string.Format("{0};", string.Empty));                         // "BetaNc^1.5+BetaVcp^1.5"
            csvService.Append(string.Format("{0};", string.Empty));                         // "BetaNsc^2+BetaVsc^2"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_90V (90)"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_cV (90)"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_hV (90)"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_p (90)"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Alfa_sV (90)"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Beta_V_c (90)"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "C_cr_V (90)"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "c1' (90)"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "H_cr_V (90)"
            csvService.Append(string.Format("{0};", string.Empty));                         // "K5 (90)"
            csvService.Append(string.Format("{0};", string.Empty));                         // "Psi_reV (90)"
            csvService.Append(string.Format("{0};", "[mm]"));                                // "S_cr_V (90)"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "V0Rk_c (90)"
            csvService.Append(string.Format("{0};", "[kN]"));                                // "VRd_c"
            // From here on the units follow the remaining name columns in the same order, without
            // per-cell notes.
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[MN/m²]"));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[Linear.mm]"));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[mm]"));
            csvService.Append(string.Format("{0};", "[MN_m2]"));
            csvService.Append(string.Format("{0};", string.Empty));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[kN]"));
            csvService.Append(string.Format("{0};", "[mm]"));
        }
    }
}
