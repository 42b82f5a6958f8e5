/*
 * Runs a rail calculation for one position on a BackgroundWorker and reports each stage to
 * attached listeners. Calculate stores the position and calls Start, which clears old results,
 * raises the started event and pumps the message loop until the worker ends or a cancel is
 * pending. On the worker, Init sets up the load movement strategies from the position's load
 * corridor and filters the candidate rails. The derived class's Calculate and SelectRailAndBolt
 * then produce the results, with progress reported at 25, 37, 50, 75 and 100. The completion
 * handler resets the busy flag and either raises the calculated event or, after an error, logs and
 * clears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.ICC.Strategies;
using VALDEZO.Contracts;

using SellaVia.Measurement;

namespace VALDEZO.Calculation.ICC
{
    /// <summary>
    /// Derived classes must assign movementLoadsStrategy and bendingResistanceStrategy before a
    /// run, because Init writes to both; a null strategy there ends the run through the error path
    /// of the completion handler.
    /// </summary>
    internal abstract class CalculationBase : INotifyPropertyChanged, ICalculationVariant
    {
        /// <summary>
        /// As raised by fireCalculated, the result argument is always null.
        /// </summary>
        private delegate void CalculatedEventHandler(object sender, IResults result);

        #region property change and progress change event
        public event PropertyChangedEventHandler PropertyChanged;
        private event CalculatedEventHandler calculatedEvent;
        private event EventHandler startedEvent;
        private event EventHandler clearedEvent;
        private event ProgressChangedEventHandler progressChangedEvent;
        #endregion

        /// <summary>
        /// Tracks attached clients so attach can refuse a duplicate and detach can refuse an
        /// unknown client.
        /// </summary>
        private List<ICalculationServiceListener> calculationServiceListenerList = new List<ICalculationServiceListener>();
        private System.Globalization.CultureInfo cultureInfo;

        /// <summary>
        /// True at construction, so the Clear inside the first Start does nothing; the completion
        /// handler sets it false, so the next Clear really resets results.
        /// </summary>
        protected bool isCleared = true;

        protected IMovementLoadsStrategy movementLoadsStrategy;
        protected IBendingResistanceStrategy bendingResistanceStrategy;
        private IRailValidationProofStrategy validationProofStrategy;

        protected IFactoryService factoryService;
        protected IViewController viewController;
        protected BackgroundWorker backgroundWorker;
        protected IPosition position;
        protected IApplicationService applicationService;

        /// <summary> Stores the valid rails for the position </summary>
        protected IList<IRail> rails;
        /// <summary>
        /// Set by Start and reset only in the completion handler; while it is true, Start returns
        /// without starting another run.
        /// </summary>
        protected bool isBusy;
        protected IRail selectedRail;
        protected IBolt selectedBolt;

        private int railLocationIndex = -1;
        /// <summary>
        /// Keeps Cancel from calling CancelAsync twice for one run; Start resets it.
        /// </summary>
        protected bool isCanceled;

        public CalculationBase(IApplicationService applicationService, int railLocationIndex)
        {
            this.applicationService = applicationService;
            factoryService = applicationService.GetService<IFactoryService>();
            viewController = applicationService.GetService<IViewController>();

            this.railLocationIndex = railLocationIndex;
            validationProofStrategy = new RailValidationProofStrategyICC(applicationService);

            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;

            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        }

        /// <summary> Gets the variant calculation wrapper class.</summary>
        public IVariantCalculation VariantCalculation
        {
            get { return variantCalculation; }
        }
        private IVariantCalculation variantCalculation;

        /// <summary> Gets the index wich is the position index.</summary>
        public int RailLocationIndex
        {
            get { return railLocationIndex; }
        }

        /// <summary> Gets the bolt proof issued by the bending or linear peel strategy.</summary>
        public virtual IBoltProofTotal BoltProofTotal
        {
            // The base class has no bolt proof; derived classes override this.
            get { return null; }
        }

        /// <summary> Gets true if the calculation is computing, else false </summary>
        public bool IsBusy
        {
            get { return isBusy; }
        }

        /// <summary> True if the calculation calculated successfull, else false.</summary>
        public virtual bool IsSuccessful
        {
            // The base class always reports failure; derived classes override this.
            get { return false; }
        }

        /// <summary> Gets or sets the rails after the calculation. </summary>
        public IList<IRail> Rails
        {
            get { return rails; }
            private set
            {
                // Compares references, so assigning the same list again raises no change event.
                if (rails != value)
                {
                    IList<IRail> oldValue = rails;
                    rails = value;
                    firePropertyChanged("Rails", oldValue, value);
                }
            }
        }

        /// <summary> Gets or sets the selected bolt. </summary>
        public virtual IBolt SelectedBolt
        {
            get { return selectedBolt; }
            // The base setter ignores the value, so SelectedBolt = null in Clear and in
            // SelectedRail has an effect only when a derived class overrides it.
            set { }
        }

        /// <summary> Gets or sets the selected rail. </summary>
        public IRail SelectedRail
        {
            get { return selectedRail; }
            set
            {
                if (selectedRail != value)
                {
                    IRail oldValue = selectedRail;
                    // A non-null value is matched by Name against rails, which must not be null
                    // here. If value has the same Name as rails[2], selectedRail becomes the
                    // instance rails[2], not value. If no name matches, selectedRail keeps its old
                    // value, but the event below still fires.
                    if (value != null)
                    {
                        for (int i = 0; i < rails.Count; i++)
                        {
                            if (rails[i].Name == value.Name)
                            {
                                selectedRail = rails[i];
                                break;
                            }
                        }
                    }
                    else { selectedRail = value; }

                    firePropertyChanged("SelectedRail", oldValue, selectedRail);

                    // A new rail triggers the derived bolt selection; clearing the rail also
                    // clears the bolt.
                    if (selectedRail != null) { SetSelectBolt(); }
                    else { SelectedBolt = null; }
                }
            }
        }

        #region properties
        /// <summary> Gets or sets the calculation model. </summary>
        public ICalculationModel CalculationModel { get; set; }
        #endregion

        #region fire event methods
        protected void fireProgressChanged(ProgressChangedEventArgs e)
        {
            if (progressChangedEvent != null)
                progressChangedEvent(this, e);
        }
        protected void fireCleared()
        {
            if (clearedEvent != null)
                clearedEvent(this, EventArgs.Empty);
        }
        protected void fireStarted()
        {
            if (startedEvent != null)
                startedEvent(this, EventArgs.Empty);
        }
        protected void fireCalculated()
        {
            if (calculatedEvent != null)
                calculatedEvent(this, null);
        }
        /// <summary>
        /// The event args carry both the old and the new value, typed as T.
        /// </summary>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new FentaVan.Extensions.PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }
        #endregion

        #region public methods



        /// <summary> Cancels the calculation. </summary>
        public void Cancel()
        {
            // CancelAsync only sets CancellationPending; DoWork checks it between its stages, so a
            // running Init or Calculate is not interrupted.
            if (backgroundWorker.IsBusy && !isCanceled)
            {
                backgroundWorker.CancelAsync();
                isCanceled = true;
            }
        }

        /// <summary> Clears all calculation results. </summary>
        public void Clear()
        {
            if (!isCleared)
            {
                // Setting Rails and SelectedRail to null raises their change events before the
                // cleared event fires.
                isCleared = true;
                Rails = null;
                SelectedRail = null;
                SelectedBolt = null;
                fireCleared();
            }
        }


        /// <summary> Setup a new algorithm for the calculation. </summary>
        /// <param name="position"> The input value of the position.</param>
        public void Calculate(IPosition position)
        {
            // The position is read later by Init on the worker thread.
            this.position = position;
            Start();
        }

        /// <summary> Setup the needly basic data for the calculation. </summary>
        private void Init()
        {
            #region setup the strategys
            // Any other corridor type leaves both strategies with the values they already had.
            switch (position.Loads.LoadCorridor.LoadCorridorType)
            {
                case ELoadCorridorType.DefinedAdjustment:
                    // The Linear.mm indexer reads each corridor length in millimetres, and both
                    // strategies get the same values.
                    movementLoadsStrategy.MaxLoadMovement = position.Loads.LoadCorridor.maxLoadMovement[Linear.mm];
                    movementLoadsStrategy.IntermediateStepWidth = position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm];

                    bendingResistanceStrategy.MaxLoadMovement = position.Loads.LoadCorridor.maxLoadMovement[Linear.mm];
                    bendingResistanceStrategy.IntermediateStepWidth = position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm];
                    break;
                case ELoadCorridorType.FullVariability:
                    // Full variability sets an unbounded movement, scanned in steps of 10.0.
                    movementLoadsStrategy.MaxLoadMovement = double.MaxValue;
                    movementLoadsStrategy.IntermediateStepWidth = 10.0;

                    bendingResistanceStrategy.MaxLoadMovement = double.MaxValue;
                    bendingResistanceStrategy.IntermediateStepWidth = 10.0;
                    break;
                case ELoadCorridorType.PrecisePositioning:
                    // Precise positioning allows no movement at all, so both limit and step are
                    // 0.0.
                    movementLoadsStrategy.MaxLoadMovement = 0.0;
                    movementLoadsStrategy.IntermediateStepWidth = 0.0;

                    bendingResistanceStrategy.MaxLoadMovement = 0.0;
                    bendingResistanceStrategy.IntermediateStepWidth = 0.0;
                    break;
                default:
                    break;
            }

            
            #endregion 

            #region Prüfung ob eine Schiene angegeben wurde
            // The model's own list object is used when it has entries, so rails removed below are
            // removed from that list too. The field is set directly, so no "Rails" change event is
            // raised.
            if ((CalculationModel.Rails != null) && (CalculationModel.Rails.Count > 0)) { rails = CalculationModel.Rails; }
            else { rails = new List<IRail>(factoryService.createRails()); }
            #endregion

            #region proof against the track

            // Rejected rails are collected first, because removing from rails inside its foreach
            // would throw.
            List<IRail> removeList = new List<IRail>();

            foreach (IRail rail in rails)
            {
                validationProofStrategy.Proof(position, rail, CalculationModel);
                // A rail is dropped when its validation proof reports too small a component thickness or a
                // longitudinal force; any other message keeps it in the list.
                if (rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Any(n => n.ID == (int)EValidationMessageID.minComponentThickness ||
                                                                                           n.ID == (int)EValidationMessageID.LongitudinalForceIsNotPermitted))
                    removeList.Add(rail);
            }

            removeList.ForEach(n => rails.Remove(n));
            #endregion

            // The two reports mark the end of setup, after the 25 reported at the start of DoWork.
            backgroundWorker.ReportProgress(37);
            backgroundWorker.ReportProgress(50);
        }

        /// <summary> Start the calculation thread. </summary>
        public void Start()
        {
            if (IsBusy) return;

            // Captured on the calling thread so that DoWork can give the worker thread the same
            // culture.
            cultureInfo = Thread.CurrentThread.CurrentCulture;

            isBusy = true;
            isCanceled = false;

            // Clearing before fireStarted means listeners see an empty result when a run begins.
            Clear();
            fireStarted();
            backgroundWorker.RunWorkerAsync();

            // Blocks the caller but keeps window messages flowing, so the progress and completion
            // handlers can run. On a pending cancel it returns early, while isBusy stays true
            // until the completion handler runs.
            while (backgroundWorker.IsBusy)
            {
                if (backgroundWorker.CancellationPending) { break; }
                Application.DoEvents();
            }
        }
        #endregion

        protected void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            backgroundWorker.ReportProgress(25);

            // Number formatting and parsing on the worker then follow the caller's culture.
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;

            // Cancellation is checked before each costly stage; setting e.Cancel makes the
            // completion handler skip the calculated event.
            if (backgroundWorker.CancellationPending) { e.Cancel = true; return; }

            Init();
            
            if (backgroundWorker.CancellationPending) { e.Cancel = true; return; }

            Calculate();

            backgroundWorker.ReportProgress(75);

            if (backgroundWorker.CancellationPending) { e.Cancel = true; return; }

            SelectRailAndBolt();

            backgroundWorker.ReportProgress(100);
        }

        /// <summary> Checks if the calculation is canceled or failed, else fire the calculated event. </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after every run, whether it succeeded, was cancelled or failed. Setting
            // isCleared to false first means the Clear below actually resets results.
            isBusy = false;
            isCleared = false;

            // A failed run is logged, its partial results are cleared and the calculation service
            // is cancelled, so the run ends there as a cancelled one.
            if (e.Error != null)
            {
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.Error, e.Error);
                Clear();
                applicationService.GetService<ICalculationService>()?.Cancel();
            }
            else if (!e.Cancelled) fireCalculated();
        }

        /// <summary> Reports a progress change of the calculation. </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            fireProgressChanged(e);
        }

        #region attach and detach method

        /// <summary> Selects a rail variant and a bolt </summary>
        protected abstract void SelectRailAndBolt();

        /// <summary> Zieht sich alle Benötigten Einträge aus den Tabellen um die Berechnung durchzuführen </summary>
        protected abstract void Calculate();

        /// <summary> Set the select bolt </summary>
        protected abstract void SetSelectBolt();

        public bool attach(ICalculationServiceListener client)
        {
            // Returns false and subscribes nothing when the client is already attached.
            if (!calculationServiceListenerList.Contains(client))
            {
                calculationServiceListenerList.Add(client);

                // A client may implement several listener interfaces, and each one it implements
                // is subscribed to its own event.
                ICalculationCalculatedListener calculatedListener = client as ICalculationCalculatedListener;
                if (calculatedListener != null) { calculatedEvent += new CalculatedEventHandler(calculatedListener.OnCalculated); }

                ICalculationStartedListener startedListener = client as ICalculationStartedListener;
                if (startedListener != null) { startedEvent += new EventHandler(startedListener.OnStarted); }

                ICalculationClearedListener clearedListener = client as ICalculationClearedListener;
                if (clearedListener != null) { clearedEvent += new EventHandler(clearedListener.OnCleared); }

                ICalculationProgressChangedListener progressChangedListener = client as ICalculationProgressChangedListener;
                if (progressChangedListener != null) { progressChangedEvent += new ProgressChangedEventHandler(progressChangedListener.OnProgressChanged); }

                return true;
            }
            return false;
        }

        public bool detach(ICalculationServiceListener client)
        {
            if (calculationServiceListenerList.Contains(client))
            {
                // Mirrors attach: it returns false for a client that was never attached.
                calculationServiceListenerList.Remove(client);

                ICalculationCalculatedListener calculatedListener = client as ICalculationCalculatedListener;
                // Removing works with a new delegate because delegates for the same target and
                // method compare equal.
                if (calculatedListener != null) { calculatedEvent -= new CalculatedEventHandler(calculatedListener.OnCalculated); }

                ICalculationStartedListener startedListener = client as ICalculationStartedListener;
                if (startedListener != null) { startedEvent -= new EventHandler(startedListener.OnStarted); }

                ICalculationClearedListener clearedListener = client as ICalculationClearedListener;
                if (clearedListener != null) { clearedEvent -= new EventHandler(clearedListener.OnCleared); }

                ICalculationProgressChangedListener progressChangedListener = client as ICalculationProgressChangedListener;
                if (progressChangedListener != null) { progressChangedEvent -= new ProgressChangedEventHandler(progressChangedListener.OnProgressChanged); }

                return true;
            }
            return false;
        }

        #endregion



    }
}
