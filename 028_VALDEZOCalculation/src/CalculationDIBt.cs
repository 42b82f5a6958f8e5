/*
 * Runs a DIBt design check of rails and bolts on a background worker. Start records the caller's
 * culture, clears earlier results and starts the worker, then keeps the message loop running until
 * the worker finishes. On the worker, Init builds rails and turns the position's loads into proof
 * points, Calculate creates and proves bolts and rails one rail at a time, and SelectRailAndBolt
 * picks the rail and bolt to show. Load setup fills the shared proofPoints list, and each rail
 * proof gets its own serialized copy of it. The completion handler either logs a failure, clears
 * results and cancels the calculation service, or raises the calculated event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Log;
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.EOTA;
using VALDEZO.Calculation.Strategies;
using VALDEZO.Contracts;
using VALDEZO.Validation;

namespace VALDEZO.Calculation
{
    internal class CalculationDIBt : CalculationBase, ICalculationDIBt
    {
        /// <summary>
        /// Signature of the local routine in InitComplexLoads, so the same steps can run on either
        /// point load list.
        /// </summary>
        private delegate void Delegate(INotifyPropertyChangedList<IDesignLoad> loads);
        /// <summary>
        /// Captured on the calling thread in Start and applied to the worker thread, so number
        /// handling on both threads uses the same culture.
        /// </summary>
        private CultureInfo cultureInfo;
        private IRailValidationProofStrategy validationProofStrategy= null;
        private IRailProofStrategy railProofStrategy = null;
        private IBoltProofStrategy boltProofStrategy = null;
        /// <summary>
        /// Filled by InitSimpleLoads or InitComplexLoads and only read through CloneList
        /// afterwards, so no rail's proof shares point objects with this list.
        /// </summary>
        private IList<IRailProofPoint> proofPoints = new List<IRailProofPoint>();

        public CalculationDIBt(IApplicationService applicationService,int railLocationIndex) : base(applicationService, railLocationIndex)
        {
            this.validationProofStrategy = new RailValidationProofStrategyDIBt(applicationService);
            this.railProofStrategy = new RailProofStrategyDIBt(applicationService);
            // Only the bolt strategy receives the rail location index.
            this.boltProofStrategy = new BoltProofStrategyDIBt(applicationService,this.RailLocationIndex);
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
        }

        public override IBolt SelectedBolt
        {
            get
            {
                // If selection finds nothing, the field stays null and every later read runs the
                // selection again.
                if(this.selectedBolt==null)
                {
                    this.SetSelectBolt();
                }
                return this.selectedBolt;
            }
            set
            {
                if(this.selectedBolt != value)
                {
                    IBolt oldValue = this.selectedBolt;
                    this.selectedBolt = value;
                    // Keeps the rail's bolt proof total pointed at the proof for the new bolt's
                    // diameter; a null bolt clears that choice.
                    if (this.selectedRail != null && ((IRailProofDIBt)this.selectedRail.Proof).BoltProofTotal != null)
                    {
                        if(this.selectedBolt != null)
                        {
                            ((IRailProofDIBt)this.selectedRail.Proof).BoltProofTotal.SetSelectedProofPerDiameter(this.selectedBolt.Geometry.Diameter);
                        }
                        else
                        {
                            ((IRailProofDIBt)this.selectedRail.Proof).BoltProofTotal.SetSelectedProofPerDiameter(null);
                        }
                    }

                    this.firePropertyChanged("SelectedBolt",oldValue,value);
                }
            }
        }

        public override void Start()
        {
            // A second Start while a run is in progress is ignored.
            if (this.IsBusy == true)
                return;

            this.cultureInfo = Thread.CurrentThread.CurrentCulture;
            this.isBusy = true;
            this.isCanceled = false;
            // Results are cleared before the started event, so listeners never see values from the
            // previous run.
            this.Clear();

            this.fireStarted();

            this.backgroundWorker.RunWorkerAsync();

            // Blocks the caller but keeps the UI responsive through DoEvents; the loop stops
            // waiting once cancellation is requested, even if the worker is still running.
            while (backgroundWorker.IsBusy)
            {
                if (this.backgroundWorker.CancellationPending == true)
                    break;

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Progress runs 25, 37 and 50 during Init, rises in steps from 50 to 75 in Calculate, then
        /// goes to 75 and 100; cancellation is checked between phases and marks the run as
        /// cancelled.
        /// </summary>
        protected void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.backgroundWorker.ReportProgress(25);

            Thread.CurrentThread.CurrentCulture = this.cultureInfo;
            Thread.CurrentThread.CurrentUICulture = this.cultureInfo;

            if (this.backgroundWorker.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }

            this.Init();

            if (this.backgroundWorker.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }

            this.Calculate();

            this.backgroundWorker.ReportProgress(75);

            if (this.backgroundWorker.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }

            // Runs on the worker thread, so SelectedBolt change notifications raised here come
            // from that thread.
            this.SelectRailAndBolt();

            this.backgroundWorker.ReportProgress(100);
        }

        private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.fireProgressChanged(e);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.isBusy = false;
            // Results from this run now count as present until the next Clear.
            this.isCleared = false;

            if (e.Error != null)
            {
                // A failed run is logged and leaves no results behind; the calculation service is
                // cancelled, so the run ends there as a cancelled one.
                LogWriter.Write(ELogType.Error, e.Error);
                this.Clear();
                // The null-conditional call skips cancelling when no calculation service is
                // registered.
                this.applicationService.GetService<ICalculationService>()?.Cancel();
                return;
            }

            // A run cancelled without an error also reaches this event.
            this.fireCalculated();
        }

        private void Init()
        {
            // The factory result is copied into a new list, and Calculate and SelectRailAndBolt
            // work on this copy.
            this.rails = new List<IRail>(this.factoryService.createRails());
            this.backgroundWorker.ReportProgress(37);
            this.InitLoads();
            this.backgroundWorker.ReportProgress(50);
        }

        private void InitSimpleLoads()
        {
            ISimpleLoad simpleLoad = this.position.Loads.SimpleLoad;
            // The single load sits at mid-rail, e.g. a rail 2000 mm long puts x at 1000 mm.
            simpleLoad.x[Linear.mm] = this.position.Rail.Length[Linear.mm] / 2;

            if (this.position.Loads.LoadType == ELoadType.characteristic)
            {
                double deadLoadFactor = this.position.Loads.DeadLoadFactor;
                double liveLoadFactor = this.position.Loads.LiveLoadFactor;
                ICharacteristicLoad cLoad = simpleLoad;
                // Design value = dead factor times permanent part plus live factor times variable
                // part, e.g. 1.35 * 2 kN + 1.5 * 4 kN = 8.7 kN.
                cLoad.Nd[Pointload.kN] = deadLoadFactor * cLoad.Nkg[Pointload.kN] + liveLoadFactor * cLoad.Nkq[Pointload.kN];
                cLoad.Vd[Pointload.kN] = deadLoadFactor * cLoad.Vkg[Pointload.kN] + liveLoadFactor * cLoad.Vkq[Pointload.kN];
                cLoad.Nxd[Pointload.kN] = deadLoadFactor * cLoad.Nxkg[Pointload.kN] + liveLoadFactor * cLoad.Nxkq[Pointload.kN];
            }

            this.proofPoints.Clear();
            switch (simpleLoad.Type)
            {
                case ESimpleLoadType.SingleLoad:
                    this.proofPoints.Add(new RailProofPointDIBtSingleLoad(simpleLoad));
                    break;

                case ESimpleLoadType.LoadPair:
                    // The same load object stands for both loads of the pair, spaced by
                    // LoadDistance; -1 on each side means there is no outer neighbour.
                    this.proofPoints.Add(new RailProofPointDIBtLoadPair(-1, simpleLoad, simpleLoad.LoadDistance[Linear.mm], simpleLoad, -1));
                    break;
            }
        }

        private void InitComplexLoads()
        {
            // s is the spacing from the previous load (for the first load, from the rail start)
            // and x is the running total, e.g. s = 100, 300, 150 gives x = 100, 400, 550.
            Delegate f = delegate (INotifyPropertyChangedList<IDesignLoad> loads)
            {
                //Compute the position x for all loads.
                double xCurrent = 0;

                for (int i = 0; i < loads.Count; i++)
                {
                    //Linear measurements of s and x are stored always in mm.
                    IDesignLoad loadPoint = loads[i];
                    loadPoint.x[Linear.mm] = xCurrent + loadPoint.s[Linear.mm];
                    xCurrent = loadPoint.x[Linear.mm];
                }


                if (position.Loads.LoadType == ELoadType.characteristic)
                {
                    double DF = this.position.Loads.DeadLoadFactor;
                    double LF = this.position.Loads.LiveLoadFactor;
                    for (int i = 0; i < loads.Count; i++)
                    {
                        ICharacteristicLoad cheractristicLoad = loads[i] as ICharacteristicLoad;
                        cheractristicLoad.Nd[Pointload.kN] = DF * cheractristicLoad.Nkg[Pointload.kN] + LF * cheractristicLoad.Nkq[Pointload.kN];
                        cheractristicLoad.Nxd[Pointload.kN] = DF * cheractristicLoad.Nxkg[Pointload.kN] + LF * cheractristicLoad.Nxkq[Pointload.kN];
                        cheractristicLoad.Vd[Pointload.kN] = DF * cheractristicLoad.Vkg[Pointload.kN] + LF * cheractristicLoad.Vkq[Pointload.kN];
                    }
                }

                this.proofPoints.Clear();
                for (int i = 0; i < loads.Count; i++)
                {
                    // A load stands alone if the previous and next loads are each at least 250 mm
                    // away (or missing), or if it is the last load; otherwise it is paired with
                    // the next load, which is then skipped. For s = 100, 300, 150: load 0 is
                    // single, and loads 1 and 2 form a pair with s0 = 300 and s2 = -1.
                    if ((i == 0 || loads[i].s[Linear.mm] >= 250) && (i > loads.Count - 2 || loads[i + 1].s[Linear.mm] >= 250) || i == loads.Count-1)
                    {
                        this.proofPoints.Add(new RailProofPointDIBtSingleLoad(loads[i]));
                    }
                    else
                    {
                        // -1 marks a missing neighbour on that side, matching the simple load
                        // pair.
                        double s0 = (i == 0 ? -1 : loads[i].s[Linear.mm]);
                        double s1 = loads[i + 1].s[Linear.mm];
                        double s2 = (i == loads.Count - 2 ? -1 : loads[i + 2].s[Linear.mm]);

                        this.proofPoints.Add(new RailProofPointDIBtLoadPair(s0, loads[i], loads[i + 1].s[Linear.mm], loads[i + 1], s2));
                        ++i;
                    }
                }
            };

            // Index 0 uses the rail's own point loads and index 1 the rail pair's; any other index
            // leaves proofPoints untouched.
            switch (RailLocationIndex)
            {
                case 0:
                    f(this.position.Loads.Pointloads);
                    break;

                case 1:
                    f(this.position.Loads.PointloadsRailPair);
                    break;
            }
        }

        private void InitLoads()
        {
            // The view controller is turned off while load positions and design values are
            // written.
            this.viewController.Enabled = false;

            ELoadInputType type = this.position.Loads.LoadInputType;
            // Input types other than Simple and Complex add no proof points here.
            switch (type)
            {
                case ELoadInputType.Simple:
                    this.InitSimpleLoads();
                    break;

                case ELoadInputType.Complex:
                    this.InitComplexLoads();
                    break;
            }

            this.viewController.Enabled = true;
        }

        private void Calculate()
        {
            // Two progress steps per rail share the 25 percent from 50 to 75, e.g. 4 rails give
            // 3.125 per step; Math.Max keeps the divisor at least 2 when there are no rails.
            float difPercent = 25f / (2 * Math.Max(1, this.rails.Count));
            double pcount = 50;
            this.BoltProof();
            for (int i = 0; i < this.rails.Count; i++)
            {
                // isCanceled is checked only between rails, so the rail in progress always
                // finishes both proofs.
                if (this.isCanceled)
                {
                    break;
                }

                this.BoltPerRailProof(rails[i]);

                pcount += difPercent;
                this.backgroundWorker.ReportProgress((int)pcount);

                this.RailProof(this.rails[i]);

                pcount += difPercent;
                this.backgroundWorker.ReportProgress((int)pcount);
            }
        }

        private void BoltPerRailProof(IRail rail)
        {
            var strength = this.position.Bolt.StrengthClass;
            if (strength == EBoltStrengthClass.BSC8_8)
            {
                if (rail.Profile.Name == "53/34" || rail.Profile.Name == "38/23")
                {
                    strength = EBoltStrengthClass.BSCHCR_50;
                }
            }
            else if (strength == EBoltStrengthClass.BSC4_6)
            {
                strength = EBoltStrengthClass.BSCA4_50;
            }

            IEnumerable<IBolt> bolts;
            // Without a clamping length the factory gets null; otherwise it gets a new mm value
            // built from the position's clamping length.
            if (!this.position.Bolt.IsClampingLength)
            {
                rail.Bolts = this.factoryService.createBolts(this.position.Common.DesignCode, rail, this.position.Bolt.Material, null) as IList<IBolt>;
            }
            else
            {
                Linear clampingLength = Linear.Create(this.position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                rail.Bolts = this.factoryService.createBolts(this.position.Common.DesignCode, rail, this.position.Bolt.Material, clampingLength) as IList<IBolt>;
            }

            // Bolts are rebuilt for every rail from the design code and material, and then the
            // bolt strategy proves them against that rail.
            bolts = rail.Bolts;
            this.factoryService.getDiameters(bolts);

            this.boltProofStrategy.Proof(rail);
        }

        private void RailProof(IRail rail)
        {
            // Validation runs first, then the rail gets its own copy of the proof points before
            // the rail strategy proves it.
            this.validationProofStrategy.Proof(this.position, rail, null);
            (rail.Proof as IRailProofDIBt).ProofPoints =  this.CloneList(this.proofPoints);
            this.railProofStrategy.Proof(rail);
        }

        /// <summary>
        /// Makes a deep copy by a binary serialize and deserialize round trip, so every proof point
        /// type in the list must be serializable; the result is cast to List because the source is
        /// a List.
        /// </summary>
        private IList<IRailProofPoint> CloneList(IList<IRailProofPoint> list)
        {
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, list);
            stream.Seek(0, SeekOrigin.Begin);
            var result = (List<IRailProofPoint>)formatter.Deserialize(stream);
            stream.Close();
            return result;
        }

        private void BoltProof()
        {
        }

        /// <summary>
        /// Returns the smallest and largest bolt diameters of the rail in mm, e.g. 12, 16 and 10
        /// give 10 and 16; a rail without bolts gives -1 for both.
        /// </summary>
        private void SetMinMaxBoltDiamaterOfRail(IRail rail, out double minBoltDiameter, out double maxBoltDiameter)
        {
            IList<Linear> distinctDiameters = new List<Linear>();
            for(int i = 0; i < rail.Bolts.Count; i++)
            {
                distinctDiameters.Add(rail.Bolts[i].Geometry.Diameter);
            }

            minBoltDiameter = -1;
            maxBoltDiameter = -1;
            if (distinctDiameters.Count == 0)
            {
                return;
            }

            minBoltDiameter = distinctDiameters[0][Linear.mm];
            maxBoltDiameter = distinctDiameters[0][Linear.mm];
            for(int i = 1; i < distinctDiameters.Count; i++)
            {
                if(minBoltDiameter > distinctDiameters[i][Linear.mm])
                {
                    minBoltDiameter = distinctDiameters[i][Linear.mm];
                }
                if(maxBoltDiameter < distinctDiameters[i][Linear.mm])
                {
                    maxBoltDiameter = distinctDiameters[i][Linear.mm];
                }
            }
        }

        /// <summary>
        /// Finds a target diameter in m and then picks a bolt: a bolt named in the stored results
        /// wins; otherwise the first bolt at least as thick as the target is chosen.
        /// </summary>
        protected override void SetSelectBolt()
        {
            double boltMinDiameter = double.MaxValue;
            double boltMinLength = -1;

            // Cleared through the property so that the bolt proof total also drops its
            // per-diameter choice.
            this.SelectedBolt = null;

            double railMinBoltDiameter = -1;
            double railMaxBoltDiameter = -1;
            if (this.selectedRail != null)
            {
                this.SetMinMaxBoltDiamaterOfRail(this.selectedRail, out railMinBoltDiameter, out railMaxBoltDiameter);
            }
            //Convert mm in m.
            railMinBoltDiameter /= 1000;
            railMaxBoltDiameter /= 1000;

            // With no rail, or with a proof that is not DIBt, selection stays empty.
            if (this.selectedRail == null || !(this.selectedRail.Proof is IRailProofDIBt))
            {
                return;
            }

            IBoltProofTotalDIBt proof = (this.selectedRail.Proof as IRailProofDIBt).BoltProofTotal;
            if (proof.MinBoltDiameterforProofIsSuccessful != null)
            {
                boltMinDiameter = proof.MinBoltDiameterforProofIsSuccessful.ValueSI;
            }
            // When the total bolt proof failed, the diameter of the currently selected proof
            // replaces the smallest successful one.
            if (proof.SelectedProof != null && proof.IsSuccessful == false)
            {
                boltMinDiameter = proof.SelectedProofDiameter.ValueSI;
            }

            // Clamps the target into the rail's range, e.g. bolts of 0.010 to 0.016 m and a target
            // of 0.020 m give 0.016 m; without a successful diameter, MaxValue also clamps to the
            // largest bolt.
            boltMinDiameter = Math.Min(railMaxBoltDiameter, boltMinDiameter);
            boltMinDiameter = Math.Max(railMinBoltDiameter, boltMinDiameter);
            // A user diameter that is set and above 0.0001 mm overrides the derived target; it is
            // read in m to match ValueSI.
            if (!this.position.Bolt.Diameter[Linear.mm].Equals(System.Double.NaN) && this.position.Bolt.Diameter[Linear.mm] > 0.0001)
            {
                boltMinDiameter = this.position.Bolt.Diameter[Linear.m];
            }

            for (int i = 0; i < this.selectedRail.Bolts.Count; i++)
            {
                // A bolt named in the stored results is restored before any diameter rule applies.
                if (this.selectedRail.Bolts[i].Name == position.Results.Bolts)
                {
                    this.SelectedBolt = this.selectedRail.Bolts[i];
                    return;
                }
            }

            for (int i = 0; i < this.selectedRail.Bolts.Count; i++)
            {
                // The 1e-7 m tolerance keeps rounding from rejecting a bolt whose diameter equals
                // the target; a negative target accepts any bolt.
                if (boltMinDiameter < 0 || this.selectedRail.Bolts[i].Geometry.Diameter.ValueSI - boltMinDiameter > -0.0000001)
                {
                    if (boltMinLength < 0 || Math.Abs(this.selectedRail.Bolts[i].Geometry.Length.ValueSI - boltMinLength) < 0.0000001)
                    {
                        this.SelectedBolt = this.selectedRail.Bolts[i];
                        break;
                    }
                }
            }

            // When no bolt matched, the per-diameter selection is cleared so it does not point at
            // a stale proof.
            if (this.selectedBolt == null && this.selectedRail != null && ((IRailProofDIBt)this.selectedRail.Proof).BoltProofTotal != null)
            {
                ((IRailProofDIBt)this.selectedRail.Proof).BoltProofTotal.SetSelectedProofPerDiameter(null);
            }
        }

        private void SelectRailAndBolt()
        {
            if (this.rails.Count == 0)
            {
                this.SelectedRail = null;
                this.SelectedBolt = null;
                return;
            }

            this.SelectedRail = null;
            foreach (IRail rail in this.rails)
            {
                // Rails are checked in factory order: the first rail that passed, or the one named
                // in the stored results, is chosen.
                if (rail.Proof.IsSuccessful == true || position.Results.Rail == rail.Name)
                {
                    this.SelectedRail = rail;
                    break;
                }
            }

            if (this.selectedRail == null)
            {
                // If no rail passed or matched, the last rail is shown.
                this.SelectedRail = this.rails[this.rails.Count - 1];
            }

            this.SetSelectBolt();
        }
    }
}
