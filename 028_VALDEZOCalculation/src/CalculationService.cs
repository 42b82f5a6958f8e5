/*
 * Runs a rail and bolt calculation for the position model held by the view controller. It picks a
 * calculation core for the model's design code and a variations core, either rails only or with
 * brackets. It registers itself as a listener on both cores and relays their started, progress,
 * cleared and calculated notifications to its own attached listeners and public events.
 * OnApplicationServiceLoadFinished must run before anything else, because it obtains the view
 * controller and validation service and builds both variations cores. Start blocks while pumping
 * the message loop until the variations core finishes or the static CancellationPending flag is
 * set; proof strategies also read that flag. Model or design-code changes in the view controller
 * reselect the cores, and any view controller property change clears the results.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using VALDEZO.Contracts;
using IViewController = VALDEZO.Contracts.IViewController;
using SellaVia.Common;
using VALDEZO.Calculation.Common;
using System.Collections.Generic;
using System.Windows.Forms;
using VALDEZO.Calculation.ICC.Factories;
using VALDEZO.Calculation.EOTA.Factories;
using VALDEZO.Validation;

namespace VALDEZO.Calculation
{
    /// <summary>
    /// Implements the listener interfaces so it can attach itself to its own cores and turn their
    /// notifications into its own events and property changes.
    /// </summary>
    internal class CalculationService : 
        ICalculationService, 
        IAttachableService<ICalculationServiceListener>,
        ICalculationClearedListener,
        ICalculationStartedListener,
        ICalculationCalculatedListener,
        ICalculationProgressChangedListener,
        SellaVia.Services.ICalculationService
    {
        private IViewController viewController;
        private IPosition position;
        /// <summary>
        /// Used to reject duplicate attach calls and to make detach a no-op for clients that were
        /// never attached.
        /// </summary>
        private List<ICalculationServiceListener> CalculationServiceListenerList = new List<ICalculationServiceListener>();
        private IApplicationService applicationService;
        /// <summary>
        /// Design-code specific calculation handed to the variations core in Start; it is also the
        /// fallback returned by SelectedCalculationVariation. It stays null until
        /// SetCalculationCore meets a design code that has a case.
        /// </summary>
        private ICalculationVariant calculationCore;
        private Stopwatch stopWatch;
        /// <summary>
        /// Points at calculationOnlyRailCore or calculationBracketsCore; rails, selections and
        /// variations are all read from whichever one is current.
        /// </summary>
        private ICalculationVariationsCore calculationVariationsCore;
        private ICalculationVariationsCore calculationOnlyRailCore;
        private ICalculationVariationsCore calculationBracketsCore;
        /// <summary>
        /// Starts at 0, the default for an int; SelectedCalculationVariation treats values outside
        /// 0..Count-1 as having no selection.
        /// </summary>
        private int selectedCalculationVariationIndex;
        private IValidationService validationService;

        /// <summary>
        /// Static, so it is shared by every instance and read directly by proof strategies; Start
        /// resets it to false and Cancel sets it to true.
        /// </summary>
        internal static bool CancellationPending;
        public event PropertyChangedEventHandler PropertyChanged;

        public CalculationService()
        {
            this.stopWatch = new Stopwatch();
            
        }

        public string Name
        {
            get
            {
                return this.GetType().FullName;
            }
        }

        #region ICalculationService

        bool ICalculationService.CancellationPending
        {
            get
            {
                return CancellationPending;
            }
        }

        public bool IsSuccessful
        {
            get
            {
                // For DiBt every variation must pass; for the other design codes only the selected
                // rail and the selected variation's bolt total are checked. In the DiBt case an
                // empty variations list yields true.
                switch (this.position.Common.DesignCode)
                {
                    case EDesignCode.DiBt:
                        {
                            for (int i = 0; i < this.CalculationVariations.Count; i++)
                            {
                                if (this.CalculationVariations[i].SelectedRail == null ||
                                this.CalculationVariations[i].SelectedBolt == null ||
                                !this.CalculationVariations[i].SelectedRail.Proof.IsSuccessful ||
                                !(this.CalculationVariations[i].SelectedRail.Proof as IRailProofDIBt).BoltProofTotal.IsSuccessful)
                                {
                                    return false;
                                }
                            }
                            return true;
                        }

                    case EDesignCode.ETAD:
                    case EDesignCode.ETACN:
                    case EDesignCode.ETAAUS:
                    case EDesignCode.ICC:
                    case EDesignCode.EOTA:
                    case EDesignCode.EOTAAUS:
                        {
                            return this.SelectedRail != null &&
                            this.SelectedRail.Proof.IsSuccessful &&
                            this.BoltProofTotal != null &&
                            this.BoltProofTotal.IsSuccessful;
                        }

                    // A design code without a case counts as not successful.
                    default:
                        {
                            return false;
                        }
                }


            }
        }

        public bool IsCancelled { get { return CancellationPending; } }

        public IList<IRail> Rails
        {
            get
            {
                return this.calculationVariationsCore.Rails;
            }
        }

        public IRail SelectedRail
        {
            get
            {
                return this.calculationVariationsCore.SelectedRail;
            }
            set
            {
                this.calculationVariationsCore.SelectedRail = value;
            }
        }

        /// <summary>
        /// Same value as SelectedRail, but the setter also raises PropertyChanged; the plain
        /// SelectedRail setter raises nothing itself.
        /// </summary>
        public IRail SetSelectedRailManual
        {
            get
            {
                return this.SelectedRail;
            }
            set
            {
                this.SelectedRail = value;
                this.firePropertyChanged(new PropertyChangedEventArgs("SetSelectedRailManual"));
            }
        }

        public IBolt SelectedBolt
        {
            get
            {
                return this.calculationVariationsCore.SelectedBolt;
            }
            set
            {
                this.calculationVariationsCore.SelectedBolt = value;
            }
        }

        /// <summary>
        /// Same value as SelectedBolt; the setter additionally raises PropertyChanged under this
        /// property's name.
        /// </summary>
        public IBolt SetSelectedBoltManual
        {
            get
            {
                return this.SelectedBolt;
            }
            set
            {
                this.SelectedBolt = value;
                this.firePropertyChanged(new PropertyChangedEventArgs("SetSelectedBoltManual"));
            }
        }

        public IBoltProofTotal BoltProofTotal
        {
            get
            {
                // Null when there is no variations core or no selected variation, which
                // IsSuccessful then treats as failure.
                return this.calculationVariationsCore?.SelectedCalculationVariation?.BoltProofTotal;
            }
        }

        IEnumerable<ICalculationVariant> ICalculationService.CalculationVariations { get { return this.calculationVariationsCore.CalculationVariations; } }

        private IList<ICalculationVariant> CalculationVariations { get { return this.calculationVariationsCore.CalculationVariations; } }

        /// <summary>
        /// The as cast yields null when the core's list is an IList that is not a List.
        /// </summary>
        public List<ICalculationVariant> CoreCalculationVariations { get { return this.CalculationVariations as List<ICalculationVariant>; } }

        public int SelectedCalculationVariationIndex
        {
            get
            {
                return this.selectedCalculationVariationIndex;
            }
            set
            {
                // Acts only on a real change. The variation at the new index is pushed into the
                // concrete core, and a typed event carries both values, e.g. moving from 0 to 2
                // fires old 0 and new 2. A core of any other type only gets the stored index.
                if (this.selectedCalculationVariationIndex != value)
                {
                    int oldValue = this.selectedCalculationVariationIndex;
                    this.selectedCalculationVariationIndex = value;

                    if (this.calculationVariationsCore is CalculationOnlyRailsCore)
                    {
                        (this.calculationVariationsCore as CalculationOnlyRailsCore).SelectedCalculationVariation = this.calculationVariationsCore.CalculationVariations[value];
                    }
                    else if (this.calculationVariationsCore is CalculationBracketsCore)
                    {
                        (this.calculationVariationsCore as CalculationBracketsCore).SelectedCalculationVariation = this.calculationVariationsCore.CalculationVariations[value];
                    }

                    this.firePropertyChanged("SelectedCalculationVariationIndex", oldValue, value);
                }
            }
        }

        private ICalculationVariant SelectedCalculationVariation
        {
            get
            {
                // Example: with 3 variations, indexes 0 to 2 return a variation, while -1 or 3
                // fall back to calculationCore.
                if (this.selectedCalculationVariationIndex > -1 &&
                    this.selectedCalculationVariationIndex < this.CalculationVariations.Count)
                {
                    return this.CalculationVariations[this.selectedCalculationVariationIndex];
                }
                else
                {
                    return this.calculationCore;
                }
            }
        }

        public bool IsBracketCalculation { get; private set; }

        #endregion


        #region ICalculationService

        public void Dispose()
        { }

        /// <summary>
        /// Order matters: the view controller must be fetched before SetCalculationCore reads its
        /// Model, and both variations cores must exist before SetCalculationVariation chooses one.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            this.applicationService = sender;
            this.viewController = sender.GetService<IViewController>();
            // This subscription is what makes model and design-code changes reselect the cores and
            // clear results.
            this.viewController.PropertyChanged += new PropertyChangedEventHandler(viewController_PropertyChanged);
            this.validationService = sender.GetService<IValidationService>();


            this.calculationOnlyRailCore = new CalculationOnlyRailsCore(this.applicationService);

            this.calculationBracketsCore = new CalculationBracketsCore(this.applicationService);


            this.SetCalculationCore();
        }

        /// <summary>
        /// Returns false for an already attached client. Otherwise it subscribes each handler whose
        /// listener interface the client implements, so one client may receive several kinds of
        /// notification, including cancel notifications.
        /// </summary>
        public bool attach(ICalculationServiceListener client)
        {
            if (!this.CalculationServiceListenerList.Contains(client))
            {
                this.CalculationServiceListenerList.Add(client);
                if (client is ICalculationCalculatedListener)
                {
                    this.calculatedEvent += (client as ICalculationCalculatedListener).OnCalculated;
                }
                if (client is ICalculationStartedListener)
                {
                    this.startedEvent += (client as ICalculationStartedListener).OnStarted;
                }
                if (client is ICalculationClearedListener)
                {
                    this.clearedEvent += (client as ICalculationClearedListener).OnCleared;
                }
                if (client is ICalculationProgressChangedListener)
                {
                    this.progressChangedEvent += (client as ICalculationProgressChangedListener).OnProgressChanged;
                }
                if (client is ICalculationCanceledListener)
                {
                    this.cancelEvent += (client as ICalculationCanceledListener).OnCanceled;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Mirrors attach by unsubscribing the same handler methods; it returns false when the
        /// client was not attached.
        /// </summary>
        public bool detach(ICalculationServiceListener client)
        {
            if (this.CalculationServiceListenerList.Contains(client))
            {
                this.CalculationServiceListenerList.Remove(client);
                if (client is ICalculationCalculatedListener)
                {
                    this.calculatedEvent -= (client as ICalculationCalculatedListener).OnCalculated;
                }
                if (client is ICalculationStartedListener)
                {
                    this.startedEvent -= (client as ICalculationStartedListener).OnStarted;
                }
                if (client is ICalculationClearedListener)
                {
                    this.clearedEvent -= (client as ICalculationClearedListener).OnCleared;
                }
                if (client is ICalculationProgressChangedListener)
                {
                    this.progressChangedEvent -= (client as ICalculationProgressChangedListener).OnProgressChanged;
                }
                if (client is ICalculationCanceledListener)
                {
                    this.cancelEvent -= (client as ICalculationCanceledListener).OnCanceled;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Clear()
        {
            // A running calculation is cancelled first, so the cores are not cleared in the middle
            // of a run.
            if (this.IsBusy)
            {
                this.Cancel();
            }
            this.calculationVariationsCore.Clear();
            if (this.calculationCore != null)
            {
                this.calculationCore.Clear();
            }
        }

        public bool IsBusy
        {
            get;
            private set;
        }

        /// <summary>
        /// Runs synchronously: it returns after the variations core stops being busy, after a
        /// cancellation, after a failed validation, or after an exception is logged.
        /// </summary>
        public void Start()
        {
            try
            {
                this.IsBusy = true;
                // Selections are cleared before validation, so a rejected run also leaves no rail
                // or bolt selected.
                this.SelectedRail = null;
                this.SelectedBolt = null;
                CancellationPending = false;

                if (this.validationService.Enabled && !this.validationService.IsSuccess)
                {
                    return;
                }

                // Reselects the cores so that the run uses the current model and design code.
                this.SetCalculationCore();
                // If either core is still running, the existing run is cancelled rather than a
                // second one being started.
                if (this.calculationCore.IsBusy || this.calculationVariationsCore.IsBusy)
                {
                    this.Cancel();
                    return;
                }

                // Completion comes back through OnCalculated from the variations core, which calls
                // fireCalculated and so clears IsBusy.
                this.calculationVariationsCore.Calculate(this.position, this.calculationCore);

                // Application.DoEvents keeps UI messages flowing, so Cancel and core callbacks can
                // run while this method waits on the UI thread.
                while (this.calculationVariationsCore.IsBusy && !CancellationPending)
                {
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged together with the data XML of the current model and are
                // not rethrown.
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.Error, ex, this.applicationService.GetService<IDataElementService>().Root.GetDataXML(this.viewController.Model as SellaVia.Data.IDataXMLValues));
            }
        }

        public void Cancel()
        {
            // The static flag is set first, so the wait loop in Start and any proof strategy
            // checking it stop as soon as possible.
            CancellationPending = true;
            this.calculationCore.Cancel();
            this.calculationVariationsCore.Cancel();
            this.IsBusy = false;
            this.fireCalculationCanceled();
        }

        #endregion

        #region Privat

        /// <summary>
        /// Reads the model, chooses the variations core, then replaces calculationCore only when
        /// its type does not match the design code. On replacement it detaches this service from
        /// the variations core and the old core, subscribes to the new core, and attaches this
        /// service to the variations core again.
        /// </summary>
        private void SetCalculationCore()
        {
            this.position = this.viewController.Model as IPosition;
            this.SetCalculationVariation();

            switch (this.position.Common.DesignCode)
            {
                case EDesignCode.DiBt:
                    {
                        if (!(this.calculationCore is ICalculationDIBt))
                        {
                            if (this.calculationCore != null)
                            {
                                this.calculationVariationsCore.detach(this);
                                this.calculationCore.detach(this);
                                this.calculationCore.PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            }
                            this.calculationCore = new CalculationDIBt(this.applicationService, 0);
                            this.calculationCore.attach(this);
                            this.calculationCore.PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            this.calculationVariationsCore.attach(this);
                        }
                        break;
                    }
                case EDesignCode.ETAD:
                case EDesignCode.ETACN:
                case EDesignCode.ETAAUS:
                    {
                        // The second test also replaces a core that implements ICalculationICC,
                        // even if it passes the ETAD type check.
                        if (!(this.calculationCore is ICalculationETAD) || this.calculationCore is ICalculationICC)
                        {
                            if (this.calculationCore != null)
                            {
                                this.calculationVariationsCore.detach(this);
                                this.calculationCore.detach(this);
                                this.calculationCore.PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            }
                            this.calculationCore = new CalculationETAD(this.applicationService, 0);
                            this.calculationCore.attach(this);
                            this.calculationCore.PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            this.calculationVariationsCore.attach(this);
                        }
                        break;
                    }
                case EDesignCode.ICC:
                    {
                        if (!(this.calculationCore is ICalculationICC))
                        {
                            if (this.calculationCore != null)
                            {
                                this.calculationVariationsCore.detach(this);
                                this.calculationCore.detach(this);
                                this.calculationCore.PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            }
                            this.calculationCore = CalculationICCFactory.CreateCalculationICC(this.applicationService, 0);
                            this.calculationCore.attach(this);
                            this.calculationCore.PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            this.calculationVariationsCore.attach(this);
                        }
                        break;
                    }
                case EDesignCode.EOTA:
                    {
                        // An EOTAAUS core is replaced here even if it also satisfies
                        // ICalculationEOTA, so EOTA always gets the plain EOTA core.
                        if (!(this.calculationCore is ICalculationEOTA) ||
                            this.calculationCore is ICalculationEOTAAUS)
                        {
                            if (this.calculationCore != null)
                            {
                                this.calculationVariationsCore.detach(this);
                                this.calculationCore.detach(this);
                                this.calculationCore.PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            }
                            this.calculationCore = CalculationEOTAFactory.CreateCalculationEOTA(this.applicationService, 0);
                            this.calculationCore.attach(this);
                            this.calculationCore.PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            this.calculationVariationsCore.attach(this);
                        }
                        break;
                    }
                case EDesignCode.EOTAAUS:
                    {
                        if (!(this.calculationCore is ICalculationEOTAAUS))
                        {
                            if (this.calculationCore != null)
                            {
                                this.calculationVariationsCore.detach(this);
                                this.calculationCore.detach(this);
                                this.calculationCore.PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            }
                            this.calculationCore = CalculationEOTAFactory.CreateCalculationEOTAAUS(this.applicationService, 0);
                            this.calculationCore.attach(this);
                            this.calculationCore.PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                            this.calculationVariationsCore.attach(this);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// The first call picks the rails-only core without reading the bracket type. Later calls
        /// choose by BracketType. Unsubscribing before the swap and subscribing afterwards keeps
        /// the handler from being added twice when the same core is chosen again.
        /// </summary>
        private void SetCalculationVariation()
        {
            if (this.calculationVariationsCore == null)
            {
                this.calculationVariationsCore = this.calculationOnlyRailCore;
                this.IsBracketCalculation = false;
            }
            else
            {
                this.calculationVariationsCore.PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                this.calculationVariationsCore.detach(this);

                if (this.position.Common.BracketType == EFixture.None)
                {
                    this.calculationVariationsCore = this.calculationOnlyRailCore;
                    this.IsBracketCalculation = false;
                }
                else
                {
                    this.calculationVariationsCore = this.calculationBracketsCore;
                    this.IsBracketCalculation = true;
                }
            }
            this.calculationVariationsCore.PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
            this.calculationVariationsCore.attach(this);
        }

        /// <summary>
        /// Forwards core property changes unchanged, so listeners see the core's property names as
        /// if this service had raised them.
        /// </summary>
        private void CalculationService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e);
        }

        #region Events

        #region ViewController

        private void viewController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a model replacement or a design-code change reselects the cores.
            switch (e.PropertyName)
            {
                case "IModel":
                    {
                        this.SetCalculationCore();
                        break;
                    }
                case "Common.DesignCode":
                    {
                        this.SetCalculationCore();
                        break;
                    }
            }
            // Runs for every property change of the view controller, so editing any input also
            // cancels a running calculation and clears the cores.
            this.Clear();
        }

        #endregion
        #region ICalculationService

        /// <summary>
        /// Private events are fed by attach and detach; the public events below serve the SellaVia
        /// service contract.
        /// </summary>
        private delegate void CalculatedEventHandler(object sender, IResults result);
        private event CalculatedEventHandler calculatedEvent;
        private event EventHandler startedEvent;
        private event EventHandler clearedEvent;
        private event EventHandler cancelEvent;
        private event ProgressChangedEventHandler progressChangedEvent;

        public event EventHandler Started;
        public event EventHandler<SellaVia.Services.CalculationEventArgs> Calculated;
        public event EventHandler Cleared;

        /// <summary>
        /// Sends a typed argument that carries both the old and the new value, which the plain
        /// overload below cannot.
        /// </summary>
        protected virtual void firePropertyChanged<T>(String propertyName, T oldValue, T newValue)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
            }
        }

        protected virtual void firePropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        private void fireProgressChanged(ProgressChangedEventArgs e)
        {
            if (progressChangedEvent != null)
            {
                progressChangedEvent(this, e);
            }
        }

        /// <summary>
        /// Notifies private listeners before public ones. It clears the model's results unless the
        /// view controller is writing data back, then switches the workplace to Input.
        /// </summary>
        private void fireCleared()
        {
            if (this.clearedEvent != null)
            {
                this.clearedEvent(this, EventArgs.Empty);
            }
            if (this.Cleared != null)
            {
                this.Cleared(this, EventArgs.Empty);
            }
            if (this.viewController != null && !this.viewController.IsDataWritingBack)
            {
                (this.viewController.Model as IPosition).Results.Clear();
            }
            this.viewController.WorkPlace = "Input";
        }

        private void fireStarted()
        {
            Trace.WriteLine("---- Berechnung gestartet", "Calculation");
            // Reset before Start, so the elapsed time logged in fireCalculated covers only this
            // run.
            this.stopWatch.Reset();
            this.stopWatch.Start();
            if (this.startedEvent != null)
            {
                this.startedEvent(this, EventArgs.Empty);
            }
            if (this.Started != null)
            {
                this.Started(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs only for variations-core reports, through OnCalculated. On cancellation it just
        /// logs the elapsed time, while the workplace switches to Calculated in both cases.
        /// </summary>
        private void fireCalculated()
        {
            this.stopWatch.Stop();
            this.IsBusy = false;
            if (!CancellationPending)
            {
                // Example: 2345 ms gives 2.345f, printed as 2.345 s; 1500 ms prints as 1.5 s.
                Trace.WriteLine($"---- Berechnung beendet {(stopWatch.ElapsedMilliseconds / 1000f):0.0##} s", "Calculation");
                if (this.calculatedEvent != null)
                {
                    // Private listeners receive null for the results argument; public Calculated
                    // handlers get only the IsSuccessful flag.
                    this.calculatedEvent(this, null);
                }

                if (this.Calculated != null)
                {
                    this.Calculated(this, new SellaVia.Services.CalculationEventArgs() { IsSuccessful = this.IsSuccessful });
                }
            }
            else
            {
                Trace.WriteLine($"---- Berechnung abgebrochen {(stopWatch.ElapsedMilliseconds / 1000f):0.0##} s", "Calculation");
            }
            this.viewController.WorkPlace = "Calculated";
        }

        private void fireCalculationCanceled()
        {
            this.cancelEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion
        #region ICalculationClearedListener

        public void OnCleared(object sender, EventArgs e)
        {
            this.fireCleared();
        }
        #endregion
        #region ICalculationStartedListener

        public void OnStarted(object sender, EventArgs e)
        {
            this.fireStarted();
        }
        #endregion
        #region ICalculationCalculatedListener

        public void OnCalculated(object sender, IResults result)
        {
            // Calculated notifications from the design-code core are ignored, so a run counts as
            // finished only when a variations core reports.
            if (sender is CalculationOnlyRailsCore || sender is CalculationBracketsCore)
            {
                this.fireCalculated();
            }
        }
        #endregion
        #region ICalculationProgressChangedListener

        public void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.fireProgressChanged(e);
        }

        #endregion

        #endregion

        #endregion
    }
}
