/*
 * Runs a bracket calculation as a set of variants built by a factory for one position, passes
 * start, progress, completion and clear notifications on to attached listeners, and then picks a
 * rail and bolt to show. Calculate clears earlier state, fills the variant list and raises the
 * started event. Unless validation reports errors, it attaches itself to each variant and starts
 * it. Each OnCalculated callback removes one variant from the pending list and reports progress.
 * When nothing is pending, it selects a rail and bolt and raises the calculated event. Choosing a
 * rail picks the matching variant, copies that variant's point loads into the position and sets
 * the bolt. The isCleared flag lets Clear tear state down only after this class has completed a
 * run or been cancelled.
 */
namespace VALDEZO.Calculation
{
    using SellaVia.Common;
    using SellaVia.Log;
    using VALDEZO.Calculation.Factories;
    using VALDEZO.Contracts;
    using IViewController = VALDEZO.Contracts.IViewController;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Class CalculationBracketsCore.
    /// Implements the <see cref="VALDEZO.Calculation.ICalculationVariationsCore" />
    /// Implements the <see cref="VALDEZO.Contracts.ICalculationCalculatedListener" />
    /// Implements the <see cref="VALDEZO.Contracts.ICalculationServiceListener" />
    /// Implements the <see cref="System.ComponentModel.INotifyPropertyChanged" />
    /// </summary>
    /// <seealso cref="VALDEZO.Calculation.ICalculationVariationsCore" />
    /// <seealso cref="VALDEZO.Contracts.ICalculationCalculatedListener" />
    /// <seealso cref="VALDEZO.Contracts.ICalculationServiceListener" />
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    internal class CalculationBracketsCore : ICalculationCalculatedListener, ICalculationServiceListener, INotifyPropertyChanged, ICalculationVariationsCore
    {
        #region Delegate

        /// <summary>
        /// Delegate CalculatedEventHandler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="result">The result.</param>
        private delegate void CalculatedEventHandler(object sender, IResults result);

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The calculated event
        /// </summary>
        private event CalculatedEventHandler calculatedEvent;

        /// <summary>
        /// The started event
        /// </summary>
        private event EventHandler startedEvent;

        /// <summary>
        /// The cleared event
        /// </summary>
        private event EventHandler clearedEvent;

        /// <summary>
        /// The progress changed event
        /// </summary>
        private event ProgressChangedEventHandler progressChangedEvent;

        #endregion

        #region Fields

        /// <summary>
        /// Kept so FillCalculationVariations can pass it to the variant factory on every run.
        /// </summary>
        private IApplicationService applicationService;
        /// <summary>
        /// The calculation variations
        /// </summary>
        private IList<ICalculationVariant> calculationVariations = new List<ICalculationVariant>();

        /// <summary>
        /// The calculations
        /// </summary>
        private IList<ICalculationVariant> calculations = new List<ICalculationVariant>();

        /// <summary>
        /// The selected rail
        /// </summary>
        private IRail selectedRail = null;

        /// <summary>
        /// The selected bolt
        /// </summary>
        private IBolt selectedBolt = null;

        /// <summary>
        /// The calculation service listener list
        /// </summary>
        private List<ICalculationServiceListener> calculationServiceListenerList = new List<ICalculationServiceListener>();

        /// <summary>
        /// The is cleared
        /// </summary>
        protected bool isCleared = true;

        /// <summary>
        /// The position
        /// </summary>
        private IPosition position;

        /// <summary>
        /// Both services are resolved once in the constructor and used as cached references
        /// afterwards.
        /// </summary>
        private IViewController viewController;
        private IValidationService validationService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationBracketsCore" /> class.
        /// </summary>
        /// <param name="applicationService">The application service.</param>
        public CalculationBracketsCore(IApplicationService applicationService)
        {
            this.applicationService = applicationService;

            this.viewController = applicationService.GetService<IViewController>();
            this.validationService = applicationService.GetService<IValidationService>();
        }

        #endregion

        #region Property

        /// <summary>
        /// Gets the calculation variations.
        /// </summary>
        /// <value>The calculation variations.</value>
        public IList<ICalculationVariant> CalculationVariations => this.calculationVariations;

        /// <summary>
        /// Gets a value indicating whether this instance is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// Gets the rails.
        /// </summary>
        /// <value>The rails.</value>
        public IList<IRail> Rails { get; private set; }

        /// <summary>
        /// Gets or sets the selected calculation variation.
        /// </summary>
        /// <value>The selected calculation variation.</value>
        public ICalculationVariant SelectedCalculationVariation { get; internal set; }

        /// <summary>
        /// Gets or sets the selected bolt.
        /// </summary>
        /// <value>The selected bolt.</value>
        public IBolt SelectedBolt
        {
            get => this.selectedBolt;
            set
            {
                // Assigning the same reference does nothing and raises no event. A non-null bolt
                // is also written into the selected variant, but a null bolt is not, so clearing
                // here leaves the variant's own bolt in place.
                if (this.selectedBolt != value)
                {
                    var oldValue = this.selectedBolt;
                    this.selectedBolt = value;

                    if (this.SelectedCalculationVariation != null && value != null)
                    {
                        this.SelectedCalculationVariation.SelectedBolt = value;
                    }
                    
                    this.firePropertyChanged(nameof(this.SelectedBolt), oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected rail.
        /// </summary>
        /// <value>The selected rail.</value>
        public IRail SelectedRail
        {
            get => this.selectedRail;
            set
            {
                // The order matters. The variant is looked up first by comparing rail names, not
                // references, and becomes null if no variant's first rail has that name.
                // RefreshLoadList then reads that variant, and only after that is the change
                // raised and the bolt set. Setting the rail to null leaves
                // SelectedCalculationVariation unchanged.
                if (this.selectedRail != value)
                {
                    var oldValue = this.selectedRail;
                    this.selectedRail = value;
                    if (this.selectedRail != null)
                    {
                        this.SelectedCalculationVariation = this.CalculationVariations.Where(n => n.Rails[0].Name.Equals(this.selectedRail.Name)).FirstOrDefault();
                    }

                    this.RefreshLoadList();

                    this.firePropertyChanged(nameof(this.SelectedRail), oldValue, value);
                    if (this.selectedRail != null)
                    {
                        // Takes the bolt from the variant found above, so the bolt follows the
                        // rail.
                        this.SetSelectBolt();
                    }
                    else
                    {
                        this.SelectedBolt = null;
                    }
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Attaches the specified client.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <returns><c>true</c> if the client was attached, <c>false</c> otherwise.</returns>
        public bool attach(ICalculationServiceListener client)
        {
            // A client that is already registered is rejected, which keeps it from being
            // subscribed twice. The client is subscribed to every event whose listener interface
            // it implements, so one client can receive several kinds of notification.
            if (!this.calculationServiceListenerList.Contains(client))
            {
                this.calculationServiceListenerList.Add(client);

                if (client is ICalculationCalculatedListener calculationCalculationListener) this.calculatedEvent += calculationCalculationListener.OnCalculated;
                if (client is ICalculationStartedListener calculationStartedListener) this.startedEvent += calculationStartedListener.OnStarted;
                if (client is ICalculationClearedListener calculationClearedListener) this.clearedEvent += calculationClearedListener.OnCleared;
                if (client is ICalculationProgressChangedListener calculationProgressChangedListener) this.progressChangedEvent += calculationProgressChangedListener.OnProgressChanged;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Detaches the specified client.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <returns><c>true</c> if the client was detached, <c>false</c> otherwise.</returns>
        public bool detach(ICalculationServiceListener client)
        {
            // Undoes attach: it unsubscribes the client from each event whose listener interface
            // it implements.
            if (this.calculationServiceListenerList.Contains(client))
            {
                this.calculationServiceListenerList.Remove(client);

                if (client is ICalculationCalculatedListener calculationCalculationListener) this.calculatedEvent -= calculationCalculationListener.OnCalculated;
                if (client is ICalculationStartedListener calculationStartedListener) this.startedEvent -= calculationStartedListener.OnStarted;
                if (client is ICalculationClearedListener calculationClearedListener) this.clearedEvent -= calculationClearedListener.OnCleared;
                if (client is ICalculationProgressChangedListener calculationProgressChangedListener) this.progressChangedEvent -= calculationProgressChangedListener.OnProgressChanged;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            if (!this.isCleared)
            {
                this.isCleared = true;

                // Undoes the attach calls made in Calculate on both lists before they are emptied.
                this.calculationVariations.ToList().ForEach(n => n.detach(this));
                this.calculations.ToList().ForEach(n => n.detach(this));

                this.calculationVariations.Clear();
                this.calculations.Clear();

                if (this.Rails != null)
                {
                    this.Rails.Clear();
                    this.Rails = null;
                }
                // The variant is set to null first, so the SelectedRail setter's bolt reset does
                // not write into a variant. With a null rail, RefreshLoadList returns at once and
                // SelectedBolt is set to null through its property, which raises a change if a
                // bolt was set.
                this.SelectedCalculationVariation = null;
                this.SelectedRail = null;
                this.selectedBolt = null;

                // Results stored on the view's model are kept while the view controller reports
                // that it is writing data back.
                if (this.viewController != null && !viewController.IsDataWritingBack)
                {
                    (((IController)viewController).Model as IPosition).Results.Clear();
                }

                this.fireCleared();
            }
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public void Cancel()
        {
            // Every pending variant is cancelled. Then isCleared is forced false so Clear really
            // releases all state. Listeners receive the cleared event but not a calculated event.
            for (int i = 0; i < this.calculations.Count; i++)
            {
                this.calculations[i].Cancel();
            }
            this.isCleared = false;
            this.Clear();
            this.IsBusy = false;
        }

        /// <summary>
        /// Calculates the specified position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="calculationCore">The calculation core.</param>
        public void Calculate(IPosition position, ICalculationVariant calculationCore)
        {
            // IsBusy and zero progress are set before Clear and the variant build, so listeners
            // see the run start before any other event.
            this.IsBusy = true;
            this.position = position;
            this.fireProgressChanged(0);

            this.Clear();
            this.FillCalculationVariations();
            this.fireCalculationStarted();

            // Variants run only if validation is disabled, has no message list, or has no messages
            // of type Error. Otherwise completion is raised at once, with progress at 100 and no
            // selection made.
            if (!this.validationService.Enabled || this.validationService.MessageList == null || !this.validationService.MessageList.Where(n => n.Type == EValidationMessageType.Error).Any())
            {
                // All variants are registered as pending and attached before any is started. If
                // the first of three variants finished during its own Calculate call, two would
                // still be pending, so completion could not fire early.
                for(int i = 0; i < this.calculationVariations.Count; i++)
                {
                    this.calculations.Add(this.calculationVariations[i]);
                    this.calculationVariations[i].attach(this);
                }

                for (int i = 0; i < this.calculationVariations.Count; i++)
                {
                    this.calculationVariations[i].Calculate(position);
                }

                // With no variants, no OnCalculated callback will arrive, so completion has to be
                // raised here.
                if (this.calculationVariations.Count == 0)
                {
                    this.fireCalculated();
                }
            }
            else
            {
                this.fireCalculated();
            }
        }

        /// <summary>
        /// Fills the calculation variations.
        /// </summary>
        private void FillCalculationVariations()
        {
            // A new factory is built on every call. A null or empty result leaves the variant list
            // empty.
            ICalculationVariantsFactory factory = new CalculationBracketVariantsFactory(this.applicationService);

            var variants = factory.CreatesCalculationVariant(this.position);

            if (variants != null
                && variants.Count > 0)
            {
                foreach (var val in variants)
                {
                    this.calculationVariations.Add(val);
                }
            }
        }

        /// <summary>
        /// Fires the calculation started.
        /// </summary>
        protected void fireCalculationStarted() => this.startedEvent?.Invoke(this, null);

        /// <summary>
        /// Fires the calculated.
        /// </summary>
        protected void fireCalculated()
        {
            // Progress is set to 100 and IsBusy cleared before handlers run, so they see the
            // finished state. The result argument is passed as null.
            this.fireProgressChanged(100);
            this.IsBusy = false;
            this.calculatedEvent?.Invoke(this, null);
        }

        /// <summary>
        /// Fires the cleared.
        /// </summary>
        protected void fireCleared()
        {
            this.clearedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires the progress changed.
        /// </summary>
        /// <param name="progressPercentage">The progress percentage.</param>
        protected void fireProgressChanged(int progressPercentage)
        {
            // The percentage is sent as a ProgressChangedEventArgs with no user state.
            this.progressChangedEvent?.Invoke(this, new ProgressChangedEventArgs(progressPercentage, null));
        }

        /// <summary>
        /// Fires the property changed.
        /// </summary>
        /// <typeparam name="T">PropertyChangedEventArgs</typeparam>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            // The generic event args carry both the old and the new value along with the property
            // name.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
            }
        }

        /// <summary>
        /// Calls back as soon as the calculation is done.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="result">The result with information about the calculation.</param>
        public void OnCalculated(object sender, IResults result)
        {
            // Progress counts finished variants against all variants, truncated to an int. With 3
            // variants and one finished, 2 remain: (1 - 2/3) * 100 = 33.3, reported as 33. With 4
            // variants and one finished, it reports 25.
            if (sender is ICalculationVariant calculation)
            {
                calculation.detach(this);
                this.calculations.Remove(calculation);
                if (this.calculationVariations.Count > 0)
                {
                    this.fireProgressChanged((int)((1d - (float)this.calculations.Count / (float)this.calculationVariations.Count) * 100d));
                }
            }

            // The rail and bolt are selected before completion is raised, so handlers see the
            // final selection. Setting isCleared false lets the next Clear release this run.
            if (this.calculations.Count == 0)
            {
                this.SelectRailAndBolt();
                this.isCleared = false;
                this.fireCalculated();
            }
        }

        /// <summary>
        /// Selects the rail and bolt.
        /// </summary>
        private void SelectRailAndBolt()
        {
            // The fields are written directly here, so no change events fire when there is nothing
            // to select.
            if (this.calculationVariations.Count == 0 || this.calculationVariations[0].Rails.Count == 0)
            {
                this.selectedRail = null;
                this.selectedBolt = null;
                return;
            }

            // The field is reset without an event, so the SelectedRail assignments below always
            // count as a change and run their side effects, even when the same rail is chosen
            // again.
            this.selectedRail = null;

            // Preference order: the rail named in the position's stored results, then the first
            // variant whose first rail's proof succeeded.
            if (!string.IsNullOrEmpty(this.position.Results.Rail))
            {
                this.SelectedCalculationVariation = this.calculationVariations.Where(n => n.Rails[0].Name == this.position.Results.Rail).FirstOrDefault();
                if (this.SelectedCalculationVariation != null)
                {
                    this.SelectedRail = SelectedCalculationVariation.Rails[0];
                }
                else
                {
                    foreach (var val in this.calculationVariations)
                    {
                        if (val.Rails[0].Proof.IsSuccessful)
                        {
                            this.SelectedCalculationVariation = val;
                            this.SelectedRail = SelectedCalculationVariation.Rails[0];
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (var val in this.calculationVariations)
                {
                    if (val.Rails[0].Proof.IsSuccessful)
                    {
                        this.SelectedCalculationVariation = val;
                        this.SelectedRail = SelectedCalculationVariation.Rails[0];
                        break;
                    }
                }
            }

            // Holds the first rail of each variant that has rails. It is exposed as Rails, and the
            // bolt search below uses positions in it.
            this.Rails = this.calculationVariations.Where(n => n.Rails.Count > 0).Select(n => n.Rails[0]).ToList();

            // If nothing was chosen, the last variant whose first rail's profile name contains
            // neither " TA" nor " R" is used, or else the last variant of all.
            if (this.selectedRail == null)
            {
                var result = this.calculationVariations.Where(n => !n.Rails[0].Profile.Name.Contains(" TA") && !n.Rails[0].Profile.Name.Contains(" R")).ToList();
                if (result.Count() > 0)
                {
                    this.SelectedCalculationVariation = result.Last();
                }
                else
                {
                    this.SelectedCalculationVariation = this.calculationVariations.Last();
                }
                this.SelectedRail = SelectedCalculationVariation.Rails[0];
            }

            // If the chosen rail left no bolt, each later rail is tried in turn. The loop stops at
            // the first one that has a bolt and a successful proof. With 5 rails and index 1
            // selected, it tries indexes 2, 3 and 4, and if none qualifies it ends on the last
            // one. Index i is also used to pick the variant.
            if (this.selectedRail != null && this.selectedBolt == null)
            {
                if (Rails.IndexOf(selectedRail) < Rails.Count - 1)
                {
                    for (int i = Rails.IndexOf(selectedRail) + 1; i < Rails.Count; i++)
                    {
                        this.SelectedCalculationVariation = this.calculationVariations[i];
                        this.SelectedRail = this.SelectedCalculationVariation.Rails[0];

                        if (this.selectedBolt != null && this.SelectedRail.Proof.IsSuccessful)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the select bolt.
        /// </summary>
        protected void SetSelectBolt()
        {
            // With no variants there is nothing to take a bolt from, so the bolt is cleared.
            if (this.calculationVariations.Count == 0)
            {
                this.SelectedBolt = null;
                return;
            }

            if (this.SelectedCalculationVariation.SelectedBolt != null)
            {
                var diameter = this.SelectedCalculationVariation.SelectedBolt.Geometry.Diameter.Value(SellaVia.Measurement.Linear.mm);
            }

            // The bolt is assigned through the property, so a change event is raised when it
            // differs from the current bolt.
            var bolt = this.SelectedCalculationVariation.SelectedBolt;
            this.SelectedBolt = bolt;
        }

        /// <summary>
        /// Replaces the position's point loads with those from the selected variant's calculation
        /// model. The view controller and validation are disabled during the swap and re-enabled
        /// afterwards, without checking what state they were in before. If no variant is selected,
        /// the loads are only cleared. Nothing happens while no rail is selected.
        /// </summary>
        private void RefreshLoadList()
        {
            if (this.selectedRail is null) return;

            this.viewController.Enabled = false;
            this.validationService.Enabled = false;

            this.position.Loads.Pointloads.Clear();

            var variation = this.SelectedCalculationVariation;
            if (variation != null)
            {
                foreach (var val in variation.CalculationModel.Pointloads)
                {
                    this.position.Loads.Pointloads.Add(val);
                }
            }

            this.validationService.Enabled = true;
            this.viewController.Enabled = true;
        }
        #endregion
    }
}
