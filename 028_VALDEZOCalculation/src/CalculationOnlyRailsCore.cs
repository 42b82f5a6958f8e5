/*
 * Coordinates one calculation run over one or more calculation variants, then picks the rail and
 * bolt to show for the position. Calculate stores the position, resets state, fills the design
 * loads into a shared model, builds the variant list, subscribes to every variant and then starts
 * each one. Each variant reports back through OnCalculated. When none is pending, the core chooses
 * a rail and bolt across all variants and raises its own completion to the listeners added through
 * attach. Setting SelectedRail or SelectedBolt pushes the value down to every variant and raises
 * PropertyChanged with the old and new values.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VALDEZO.Calculation
{
    internal class CalculationOnlyRailsCore : ICalculationCalculatedListener, ICalculationVariationsCore
    {
        #region Properties          
        public bool IsBusy
        {
            get { return isBusy; }
        }

        public IList<ICalculationVariant> CalculationVariations
        {
            get { return calculationVariations; }
        }
       
        /// <summary>
        /// A changed bolt is copied to each variant before PropertyChanged fires, so listeners see
        /// the variants already updated; assigning the same instance does nothing.
        /// </summary>
        public IBolt SelectedBolt
        {
            get { return selectedBolt; }
            set
            {
                if (selectedBolt != value)
                {
                    var oldvalue = selectedBolt;
                    selectedBolt = value;
                    for (int i = calculationVariations.Count - 1; i >= 0; i--)
                    {
                        calculationVariations[i].SelectedBolt = value;
                    }
                    firePropertyChanged("SelectedBolt", oldvalue, value);
                }
            }
        }

        /// <summary>
        /// After the rail is pushed to every variant, the bolt is recomputed from the variants'
        /// bolts by SetSelectBolt. When the rail is null, the bolt is cleared through the
        /// SelectedBolt setter instead, which can raise a second PropertyChanged.
        /// </summary>
        public IRail SelectedRail
        {
            get { return selectedRail; }
            set
            {
                if (selectedRail != value)
                {
                    var oldValue = selectedRail;
                    selectedRail = value;
                    for (int i = calculationVariations.Count - 1; i >= 0; i--)
                    {
                        calculationVariations[i].SelectedRail = value;
                    }
                    firePropertyChanged("SelectedRail", oldValue, value);
                    if (selectedRail != null)
                    {
                        SetSelectBolt();
                    }else
                    {
                        SelectedBolt = null;
                    }                  
                }
            }
        }

        public IList<IRail> Rails
        {
            get { return rails; }
        }

        public ICalculationModel CalculationModel { get; private set; }
        /// <summary>
        /// Set to the first variant once every variant has reported, or to null if there are none.
        /// </summary>
        public ICalculationVariant SelectedCalculationVariation { get; internal set; }

        #endregion Properties

        #region Events
        /// <summary>
        /// Registers a listener once and subscribes it to each event interface it implements; for a
        /// client already in the list nothing changes and false is returned.
        /// </summary>
        public bool attach(ICalculationServiceListener client)
        {
            if (!calculationServiceListenerList.Contains(client))
            {
                calculationServiceListenerList.Add(client);

                var calculatedListener = client as ICalculationCalculatedListener;
                if (calculatedListener != null)
                    this.calculatedEvent += calculatedListener.OnCalculated;
                var startedListener = client as ICalculationStartedListener;
                if (startedListener != null)
                    this.startedEvent += startedListener.OnStarted;
                var clearedListener = client as ICalculationClearedListener;
                if (clearedListener != null)
                    this.clearedEvent += clearedListener.OnCleared;
                var progressChangedListener = client as ICalculationProgressChangedListener;
                if (progressChangedListener != null)
                    this.progressChangedEvent += progressChangedListener.OnProgressChanged;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors attach: unsubscribes the client from each interface it implements, and returns
        /// false when the client was never attached.
        /// </summary>
        public bool detach(ICalculationServiceListener client)
        {
            if (calculationServiceListenerList.Contains(client))
            {
                calculationServiceListenerList.Remove(client);

                var calculatedListener = client as ICalculationCalculatedListener;
                if (calculatedListener != null)
                    this.calculatedEvent -= calculatedListener.OnCalculated;
                var startedListener = client as ICalculationStartedListener;
                if (startedListener != null)
                    this.startedEvent -= startedListener.OnStarted;
                var clearedListener = client as ICalculationClearedListener;
                if (clearedListener != null)
                    this.clearedEvent -= clearedListener.OnCleared;
                var progressChangedListener = client as ICalculationProgressChangedListener;
                if (progressChangedListener != null)
                    this.progressChangedEvent -= progressChangedListener.OnProgressChanged;

                return true;
            }
            return false;
        }
        #endregion Events

        #region Constructor
        public CalculationOnlyRailsCore(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }
        #endregion Constructor

        #region Methods     

        #region Public Methods
        /// <summary>
        /// Runs before each new run. The variant list is emptied first, so the SelectedRail setter
        /// below pushes null to no variant and only raises PropertyChanged; the bolt field is then
        /// cleared directly.
        /// </summary>
        public void Clear()
        {
            calculationVariations.Clear();
            calculations.Clear();
            if (rails != null)
            {
                rails.Clear();
                rails = null;
            }
            SelectedRail = null;
            selectedBolt = null;
        }

        /// <summary>
        /// Ends the run: a cancelled variant may never report back, so isBusy is reset here.
        /// </summary>
        public void Cancel()
        {
            for (int i = 0; i < calculations.Count; i++)
            {
                calculations[i].Cancel();
            }
            isBusy = false;
        }

        /// <summary>
        /// Reads the position field, so it must run after Calculate has stored it. Creates a fresh
        /// model, updates the position's point loads while the view controller is disabled, then
        /// copies those loads into the model.
        /// </summary>
        private void Init()
        {
            CalculationModel = new VALDEZO.Calculation.Common.CalculationModel();            
            var viewController = applicationService.GetService<IViewController>();
            viewController.Enabled = false;
            ((Func<INotifyPropertyChangedList<IDesignLoad>, bool>)((loads) =>
            {
                // Each load's x is the running sum of the spacings s: spacings of 100 and 50 mm
                // give x = 100 and 150 mm.
                var v = 0.0;
                for (int i = 0; i < loads.Count; i++)
                {
                    var p = loads[i];
                    p.x[Linear.mm] = v + p.s[Linear.mm];
                    v = p.x[Linear.mm];
                }

                // For characteristic input the design values are factored sums of the dead and
                // live parts. For example, factors 1.35 and 1.5 with Nkg 10 kN and Nkq 4 kN give
                // Nd = 13.5 + 6 = 19.5 kN; Vd and Nxd follow the same rule.
                if (position.Loads.LoadType == ELoadType.characteristic)
                {
                    var deadLoadFactor = position.Loads.DeadLoadFactor;
                    var liveLoadfactor = position.Loads.LiveLoadFactor;

                    for (int i = 0; i < loads.Count; i++)
                    {
                        // Every point load is cast to ICharacteristicLoad here, so for this load
                        // type each load has to implement it.
                        var p = loads[i] as ICharacteristicLoad;

                        p.Nd[Pointload.kN] = (deadLoadFactor * p.Nkg[Pointload.kN]) + (liveLoadfactor * p.Nkq[Pointload.kN]);
                        p.Vd[Pointload.kN] = (deadLoadFactor * p.Vkg[Pointload.kN]) + (liveLoadfactor * p.Vkq[Pointload.kN]);
                        p.Nxd[Pointload.kN] = (deadLoadFactor * p.Nxkg[Pointload.kN]) + (liveLoadfactor * p.Nxkq[Pointload.kN]);
                    }
                }

                return true;
            }))(position.Loads.Pointloads);
            viewController.Enabled = true;
            for (int i = 0; i < position.Loads.Pointloads.Count; i++)
            {
                CalculationModel.Pointloads.Add(position.Loads.Pointloads[i]);
            }
        }

        /// <summary>
        /// Order matters: Clear must run before Init so that state from the previous run is
        /// dropped, and Init needs the position stored just above.
        /// </summary>
        public void Calculate(IPosition position, ICalculationVariant calculationCore)
        {
            isBusy = true;
            this.position = position;

            fireProgressChanged(0);
            Clear();
            Init();
            FillCalculationVariations(position, calculationCore);

            // All variants are listed as pending and subscribed before any is started. A variant
            // that reports back at once then still finds itself in the pending list, and the count
            // cannot reach zero early.
            for (int i = 0; i < calculationVariations.Count; i++)
            {
                calculations.Add(calculationVariations[i]);
                calculationVariations[i].attach(this);
            }
            for (int i = 0; i < calculationVariations.Count; i++)
            {
                calculationVariations[i].Calculate(position);
            }
            // Without variants no OnCalculated call would arrive, so completion is raised
            // directly.
            if (calculationVariations.Count == 0)
            {
                fireCalculated();
            }
        }

        /// <summary>
        /// Called by each finished variant. The sender is unsubscribed and removed from the pending
        /// list. Progress is the finished share: 3 variants with 1 still pending give (1 - 1/3) *
        /// 100, truncated to 66.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            var variant = sender as ICalculationVariant;
            if (variant != null)
            {
                variant.detach(this);
                calculations.Remove(variant);
                if (calculationVariations.Count > 0)
                    fireProgressChanged((int)((1 - (float)calculations.Count / (float)calculationVariations.Count) * 100));
            }

            // When nothing is pending, the first variant becomes the selection and rail and bolt
            // are chosen across all variants. Completion is then raised, which also reports 100
            // percent and clears isBusy.
            if (calculations.Count == 0)
            {
                this.SelectedCalculationVariation = calculationVariations.Count > 0 ? calculationVariations[0] : null;
                SelectRailAndBolt();
                fireCalculated();               
            }
        }

        #endregion Public Methods

        #region Protected Methods  
        /// <summary>
        /// Chooses the bolt with the largest diameter among the variants' bolts. A later bolt
        /// replaces the current one only if it is more than 0.01 mm larger, so near-ties keep the
        /// earlier variant: 12, 16 and 16.005 mm pick the 16 mm bolt of the second variant. A null
        /// first bolt starts at 0 mm, so any later bolt wider than 0.01 mm wins.
        /// </summary>
        protected void SetSelectBolt()
        {
            if (calculationVariations.Count == 0)
            {
                SelectedBolt = null;
                return;
            }
            var d = calculationVariations[0].SelectedBolt != null ? calculationVariations[0].SelectedBolt.Geometry.Diameter[Linear.mm] : 0.0;
            var b = calculationVariations[0].SelectedBolt;
            for (int i = 1; i < calculationVariations.Count; i++)
            {
                if (calculationVariations[i].SelectedBolt != null &&
                    (calculationVariations[i].SelectedBolt.Geometry.Diameter[Linear.mm] - d) > 0.01)
                {
                    d = calculationVariations[i].SelectedBolt.Geometry.Diameter[Linear.mm];
                    b = calculationVariations[i].SelectedBolt;
                }
            }
            SelectedBolt = b;
        }

        #endregion Protected Methods  

        #region Private Methods         
        /// <summary>
        /// Runs once all variants have reported. It picks the rail, builds the merged rails list
        /// and then sets the bolt, working from variant 0's rail list and matching the other
        /// variants by name or by index.
        /// </summary>
        private void SelectRailAndBolt()
        {
            // Fields are cleared directly here, so no PropertyChanged is raised and the variants
            // keep their previous selection.
            if (calculationVariations.Count == 0 || calculationVariations[0].Rails.Count == 0)
            {
                selectedRail = null;
                selectedBolt = null;
                return;
            }
            // Cleared through the field so the checks below start from no rail without notifying.
            selectedRail = null;

            // A rail name stored in the position's results is tried first.
            if (!String.IsNullOrEmpty(position.Results.Rail))
                this.SelectedRail = (from n in calculationVariations[0].Rails
                                     where n.Name == position.Results.Rail
                                     select n).FirstOrDefault();

            if (selectedRail == null)
            {
                // Otherwise the first rail, in variant 0's order, whose name has a successful
                // proof in every variant is chosen.
                foreach (var r in calculationVariations[0].Rails)
                {
                    if ((from n in calculationVariations
                         where (from m in n.Rails where m.Name == r.Name && m.Proof.IsSuccessful select m).FirstOrDefault() != null
                         select n).Count() == calculationVariations.Count)
                    {
                        this.SelectedRail = r;
                        break;
                    }
                }
            }


            // rails starts as a copy of variant 0's list. Any entry that passes there but fails at
            // the same index in a later variant is replaced by that failing rail, so each position
            // shows its worst result. This depends on all variants listing their rails in the same
            // order and count.
            rails = new List<IRail>(calculationVariations[0].Rails);
            for (int i = 1; i < calculationVariations.Count; i++)
            {
                for (int j = 0; j < rails.Count; j++)
                {
                    if (rails[j].Proof.IsSuccessful && !calculationVariations[i].Rails[j].Proof.IsSuccessful)
                    {
                        // Insert followed by RemoveAt(j + 1) replaces the entry at j in place. If
                        // the selected rail has the same name, the selection switches to the
                        // failing instance.
                        rails.Insert(j, calculationVariations[i].Rails[j]);
                        rails.RemoveAt(j + 1);
                        if (selectedRail != null && SelectedRail.Name == calculationVariations[i].Rails[j].Name)
                        {
                            SelectedRail = calculationVariations[i].Rails[j];
                        }
                    }
                }
            }
            // Fallback: the last rail whose profile name contains neither " TA" nor " R", or else
            // the last rail of variant 0.
            if (selectedRail == null)
            {
                var RailPairCalc = calculationVariations[0].Rails.Where(n => !n.Profile.Name.Contains(" TA") && !n.Profile.Name.Contains(" R")).ToList();
                if (RailPairCalc.Count() > 0)
                {
                    SelectedRail = RailPairCalc.Last();
                }
                else
                {
                    SelectedRail = calculationVariations[0].Rails.Last();
                }
            }
            SetSelectBolt();

            // If the chosen rail yields no bolt, later rails in the merged list are tried in order
            // until one gives a bolt and passes its proof. If none does, the last rail tried stays
            // selected.
            if (selectedRail != null && selectedBolt == null && rails.IndexOf(selectedRail) < rails.Count - 1)
            {
                for (int i = (rails.IndexOf(selectedRail) + 1); i < rails.Count; i++)
                {
                    SelectedRail = rails[i];
                    if (selectedBolt != null && SelectedRail.Proof.IsSuccessful)
                        break;
                }
            }
        }

        /// <summary>
        /// The given core is always the first variant. A second variant is added only for a rail
        /// pair with a known design code; any other code adds none, and every variant still gets
        /// the model.
        /// </summary>
        private void FillCalculationVariations(IPosition position, ICalculationVariant calculationCore)
        {
            calculationVariations.Add(calculationCore);

            if (position.Geometry.RailPairUsed)
            {
                CalculationBase calc = null;

                switch (position.Common.DesignCode)
                {
                    case EDesignCode.ETAD:
                    case EDesignCode.ETACN:
                    case EDesignCode.ETAAUS:
                    case EDesignCode.EOTA:
                    case EDesignCode.EOTAAUS:
                        calc = new CalculationETAD(applicationService, 1);
                        break;
                    case EDesignCode.DiBt:
                        calc = new CalculationDIBt(applicationService, 1);
                        break;
                    case EDesignCode.ICC:
                    default:
                        break;
                }
                if (calc != null)
                    calculationVariations.Add(calc);

            }

            // Only variants that implement ICalculationCore get the shared model instance filled
            // by Init.
            calculationVariations
                .OfType<ICalculationCore>()
                .ToList()
                .ForEach((n) =>
                {
                    n.CalculationModel = CalculationModel;
                });
        }

        /// <summary>
        /// Reports 100 percent and clears isBusy before notifying, so a listener reading IsBusy
        /// sees the run finished. The result argument is always null.
        /// </summary>
        protected void fireCalculated()
        {
            this.fireProgressChanged(100);
            this.isBusy = false;
            if (this.calculatedEvent != null)
                this.calculatedEvent(this, null);
        }
        protected void fireProgressChanged(int progressPercentage)
        {
            if (this.progressChangedEvent != null)
                this.progressChangedEvent(this, new ProgressChangedEventArgs(progressPercentage, null));
        }

        #region Property Changed
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Uses a generic args type so handlers receive both the old and the new value.
        /// </summary>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }
        #endregion Property Changed        

        #endregion Private Methods
        #endregion Methods

        #region Variables
        private IApplicationService applicationService;
        private bool isBusy = false;
        /// <summary>
        /// Every variant of the current run, with the given core first.
        /// </summary>
        private IList<ICalculationVariant> calculationVariations = new List<ICalculationVariant>();
        /// <summary>
        /// Variants still pending; the run is complete once this list is empty.
        /// </summary>
        private IList<ICalculationVariant> calculations = new List<ICalculationVariant>();

        private IRail selectedRail;
        private IBolt selectedBolt;
        /// <summary>
        /// Set by Calculate and read later by Init and SelectRailAndBolt.
        /// </summary>
        private IPosition position;
        /// <summary>
        /// Merged per-index rail list from the last completed run; null after Clear until the next
        /// run completes.
        /// </summary>
        private IList<IRail> rails;

        private List<ICalculationServiceListener> calculationServiceListenerList = new List<ICalculationServiceListener>();
        private event CalculatedEventHandler calculatedEvent;
        private event EventHandler startedEvent;
        private event EventHandler clearedEvent;
        private event ProgressChangedEventHandler progressChangedEvent;
        private delegate void CalculatedEventHandler(object sender, IResults result);
        #endregion
    }
}
