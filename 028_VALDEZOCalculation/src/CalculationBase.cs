/*
 * Base for calculation variants that hold a rail list with a selected rail and bolt, run work on a
 * BackgroundWorker set up for progress reports and cancellation, and notify attached listeners.
 * Calculate stores the position and hands control to the subclass's Start, which uses the fire
 * methods to raise started, progress, calculated and cleared notifications. Listeners register
 * through attach, which subscribes each one to the private events matching the listener interfaces
 * it implements. Changes to Rails and SelectedRail raise PropertyChanged carrying both the old and
 * the new value.
 */
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VALDEZO.Calculation {
    /// <summary>
    /// Subclasses supply Start and SetSelectBolt and may override SelectedBolt, BoltProofTotal and
    /// IsSuccessful.
    /// </summary>
    internal abstract class CalculationBase : INotifyPropertyChanged, ICalculationVariant {

        #region Protected Fields

        protected IFactoryService factoryService;
        protected IViewController viewController;

        /// <summary>
        /// Created in the constructor with progress reporting and cancellation enabled; Cancel
        /// checks its IsBusy before requesting cancellation.
        /// </summary>
        protected BackgroundWorker backgroundWorker;

        /// <summary>
        /// Set by Calculate immediately before Start runs, so Start implementations see the
        /// position passed by the caller.
        /// </summary>
        protected IPosition position;

        protected IApplicationService applicationService;

        protected IList<IRail> rails;
        #endregion Protected Fields

        #region Private Fields

        /// <summary>
        /// Records which clients are attached, so attach rejects duplicates and detach only
        /// unsubscribes clients that were added.
        /// </summary>
        private List<ICalculationServiceListener> calculationServiceListenerList = new List<ICalculationServiceListener>();
        #endregion Private Fields

        #region Protected Fields

        protected bool isBusy = false;
        /// <summary>
        /// Starts true, so Clear does nothing until isCleared is set to false; Clear sets it back
        /// to true.
        /// </summary>
        protected bool isCleared = true;

        protected IRail selectedRail;

        protected IBolt selectedBolt;

        /// <summary>
        /// Stays true after the first accepted Cancel request, so further calls don't call
        /// CancelAsync again while it remains true.
        /// </summary>
        protected bool isCanceled = false;

        private IVariantCalculation variantCalculation = new VariantCalculation();
        private int railLocationIndex = -1;
        #endregion Protected Fields

        #region Public Constructors

        /// <summary>
        /// Resolves the factory and view controller from the application service at construction,
        /// so that service must already provide both.
        /// </summary>
        public CalculationBase(IApplicationService applicationService, int railLocationIndex) {
            this.applicationService = applicationService;
            this.factoryService = this.applicationService.GetService<IFactoryService>();
            this.viewController = this.applicationService.GetService<IViewController>();

            this.railLocationIndex = railLocationIndex;
            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
        }

        #endregion Public Constructors

        #region Public Properties

        public IVariantCalculation VariantCalculation {
            get { return this.variantCalculation; }
        }
        public int RailLocationIndex {
            get { return this.railLocationIndex; }
        }

        /// <summary>
        /// Null in the base class unless a subclass overrides it.
        /// </summary>
        public virtual IBoltProofTotal BoltProofTotal {
            get { return null; }
        }
        public bool IsBusy {
            get {
                return this.isBusy;
            }
        }

        /// <summary>
        /// False in the base class, so only an override can report success.
        /// </summary>
        public virtual bool IsSuccessful {
            get {
                return false;
            }
        }

        public IList<IRail> Rails {
            get {
                return this.rails;
            }
            // Raises PropertyChanged only when the reference changes; assigning the same list
            // instance again raises nothing.
            private set {
                if (this.rails != value) {
                    IList<IRail> oldValue = this.rails;
                    this.rails = value;
                    this.firePropertyChanged<IList<IRail>>("Rails", oldValue, value);
                }
            }
        }

        /// <summary>
        /// The base getter throws NotImplementedException and the setter discards the value, so the
        /// assignments in Clear and in the SelectedRail setter only have an effect when a subclass
        /// overrides this property.
        /// </summary>
        public virtual IBolt SelectedBolt {
            get {
                throw new NotImplementedException();
            }
            set { }
        }

        public IRail SelectedRail {
            get {
                return this.selectedRail;
            }
            set {
                // Compares references, so a different object describing the same rail still passes
                // this check.
                if (this.selectedRail != value) {
                    IRail oldValue = this.selectedRail;
                    if (value != null) {
                        // Looks the rail up by Name and stores the list's own instance rather than
                        // the object passed in; rails must be non-null here. If no name matches,
                        // selectedRail keeps its previous value.
                        for (int i = 0; i < this.rails.Count; i++) {
                            if (this.rails[i].Name == value.Name) {
                                selectedRail = this.rails[i];
                                break;
                            }
                        }
                    } else {
                        this.selectedRail = value;
                    }
                    // The event carries the stored rail, which can differ from the assigned value.
                    this.firePropertyChanged<IRail>("SelectedRail", oldValue, this.selectedRail);
                    // A selected rail lets the subclass pick its bolt through SetSelectBolt;
                    // clearing the rail clears the bolt.
                    if (this.selectedRail != null) {
                        this.SetSelectBolt();
                    } else {
                        this.SelectedBolt = null;
                    }
                }
            }
        }

        public ICalculationModel CalculationModel { get; set; }

        #endregion Public Properties

        #region Protected Methods

        protected void fireProgressChanged(ProgressChangedEventArgs e) {
            if (this.progressChangedEvent != null) {
                this.progressChangedEvent(this, e);
            }
        }

        protected void fireCleared() {
            if (this.clearedEvent != null) {
                this.clearedEvent(this, EventArgs.Empty);
            }
        }

        protected void fireStarted() {
            if (this.startedEvent != null) {
                this.startedEvent(this, EventArgs.Empty);
            }
        }

        protected void fireCalculated() {
            if (this.calculatedEvent != null) {
                // Calculated listeners receive a null result from this call.
                this.calculatedEvent(this, null);
            }
        }

        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue) {
            if (this.PropertyChanged != null) {
                // Uses the generic PropertyChangedEventArgs<T> so handlers can read both the old
                // and the new value.
                this.PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
            }
        }
        #endregion Protected Methods

        #region Public Methods

        public void Cancel() {
            // Cancellation is requested only while the worker is running and only once while
            // isCanceled stays true.
            if (this.backgroundWorker.IsBusy && !isCanceled) {
                this.backgroundWorker.CancelAsync();
                this.isCanceled = true;
            }
        }

        public void Clear() {
            if (!isCleared) {
                this.isCleared = true;
                // Rails is cleared before SelectedRail; with null the SelectedRail setter skips
                // the name lookup and also sets SelectedBolt to null.
                this.Rails = null;
                this.SelectedRail = null;
                this.SelectedBolt = null;
                this.fireCleared();
            }
        }

        /// <summary>
        /// Stores the position first because Start, implemented by the subclass, reads it from the
        /// field.
        /// </summary>
        public void Calculate(IPosition position) {
            this.position = position;
            this.Start();
        }
        #endregion Public Methods

        protected abstract void SetSelectBolt();
        public abstract void Start();

        #region ICalculationCore Member

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Calculated handlers receive the sender and an IResults value.
        /// </summary>
        private delegate void CalculatedEventHandler(object sender, IResults result);

        private event CalculatedEventHandler calculatedEvent;
        private event EventHandler startedEvent;
        private event EventHandler clearedEvent;

        private event ProgressChangedEventHandler progressChangedEvent;

        /// <summary>
        /// Subscribes the client to every event whose listener interface it implements, so a client
        /// implementing several interfaces gets several subscriptions. Returns false without
        /// subscribing when the same client is already attached.
        /// </summary>
        public bool attach(ICalculationServiceListener client) {
            if (this.calculationServiceListenerList.Contains(client) == false) {
                this.calculationServiceListenerList.Add(client);

                if (client is ICalculationCalculatedListener) {
                    this.calculatedEvent += new CalculatedEventHandler((client as ICalculationCalculatedListener).OnCalculated);
                }
                if (client is ICalculationStartedListener) {
                    this.startedEvent += new EventHandler((client as ICalculationStartedListener).OnStarted);
                }
                if (client is ICalculationClearedListener) {
                    this.clearedEvent += new EventHandler((client as ICalculationClearedListener).OnCleared);
                }
                if (client is ICalculationProgressChangedListener) {
                    this.progressChangedEvent += new ProgressChangedEventHandler((client as ICalculationProgressChangedListener).OnProgressChanged);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removal works with new delegate instances because delegates compare equal when target
        /// and method match. Returns false for a client that was never attached.
        /// </summary>
        public bool detach(ICalculationServiceListener client) {
            if (this.calculationServiceListenerList.Contains(client)) {
                this.calculationServiceListenerList.Remove(client);

                if (client is ICalculationCalculatedListener) {
                    this.calculatedEvent -= new CalculatedEventHandler((client as ICalculationCalculatedListener).OnCalculated);
                }
                if (client is ICalculationStartedListener) {
                    this.startedEvent -= new EventHandler((client as ICalculationStartedListener).OnStarted);
                }
                if (client is ICalculationClearedListener) {
                    this.clearedEvent -= new EventHandler((client as ICalculationClearedListener).OnCleared);
                }
                if (client is ICalculationProgressChangedListener) {
                    this.progressChangedEvent -= new ProgressChangedEventHandler((client as ICalculationProgressChangedListener).OnProgressChanged);
                }
                return true;
            }
            return false;
        }
        #endregion ICalculationCore Member
    }
}
