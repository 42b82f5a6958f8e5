/*
 * Drives the reinforcement input panel. It mirrors the current Position's reinforcement type,
 * concrete edge-failure option, bar diameter, fyk and gamma-Ms into bindable properties and
 * collection views, and it writes user selections back into Position. Model changes arrive in
 * OnPropertyChanged(object, PropertyChangedEventArgs), keyed by dotted property names; they
 * reselect items and recompute visibility. Dependency-property changes arrive in the
 * DependencyPropertyChangedEventArgs override, which moves CurrentChanged handlers onto newly
 * assigned list views. The design code steers most rules: which diameters and gamma-Ms values pass
 * the filters, which edge-failure options appear, and whether EOTAAUS labels and MPa are used.
 */
using FentaVan.Formula;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace VALDEZO.ViewModel.Reinforcement
{
    public class ReinforcementInputControlViewModel : ViewControllerAttachedViewModel, IView, IMeasurementServiceListener, IServiceListener
    {
        #region Dependency Properties

        /// <summary>
        /// Each dependency property in this region registers OnPropertyChanged as its change
        /// callback. The two visibility flags default to false and the rest to null.
        /// </summary>
        public static readonly DependencyProperty
            DiameterVisibilityProperty =
            DependencyProperty.Register(
            "Diameter_Visibility",
            typeof(bool),
            typeof(ReinforcementInputControlViewModel),
            new PropertyMetadata(false, OnPropertyChanged));

        public static readonly DependencyProperty
            DiameterNotationProperty =
            DependencyProperty.Register(
            "Diameter_Notation",
            typeof(string),
            typeof(ReinforcementInputControlViewModel),
            new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty
            DiameterIndexProperty =
            DependencyProperty.Register(
            "Diameter_Index",
            typeof(string),
            typeof(ReinforcementInputControlViewModel),
            new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty
            fykDescriptionProperty =
            DependencyProperty.Register(
            "fyk_Description",
            typeof(string),
            typeof(ReinforcementInputControlViewModel),
            new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty
            fykUnitValueProperty =
            DependencyProperty.Register(
            "fyk_UnitValue",
            typeof(MeasurementUnit<Distributedload>),
            typeof(ReinforcementInputControlViewModel),
            new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Registered read-only, so only this class sets the unit, through the private setter of
        /// ReinforcementLinearUnit. Other code reads it through ReinforcementLinearUnitProperty.
        /// </summary>
        protected static readonly DependencyPropertyKey ReinforcementLinearUnitKey =
           DependencyProperty.RegisterReadOnly("ReinforcementLinearUnit",
           typeof(MeasurementUnit<Linear>),
           typeof(ReinforcementInputControlViewModel),
           new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty ReinforcementLinearUnitProperty = ReinforcementLinearUnitKey.DependencyProperty;

        public static readonly DependencyProperty
            DiameterListProperty =
            DependencyProperty.Register(
            "Diameter_List",
            typeof(ICollectionView),
            typeof(ReinforcementInputControlViewModel),
            new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty
            GammaMsListProperty =
            DependencyProperty.Register(
            "GammaMs_List",
            typeof(ICollectionView),
            typeof(ReinforcementInputControlViewModel),
            new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty
            GammaMsVisibilityProperty =
            DependencyProperty.Register(
            "GammaMs_Visibility",
            typeof(bool),
            typeof(ReinforcementInputControlViewModel),
            new PropertyMetadata(false, OnPropertyChanged));

        #endregion

        #region Features

        /// <summary>
        /// Its Enabled flag is one of the conditions for showing the reinforcement-type combo box;
        /// plusService_PropertyChanged recomputes visibility when the service reports a change.
        /// </summary>
        private IPlusService plusService;
        private IOperand gammaMs_Description;
        private readonly IBackgroundController
            m_cultureChangeController;

        /// <summary>
        /// Backs Types. OnPropertyChanged keeps its Input selection equal to
        /// Position.Reinforcement.Type, and OnCultureChanged relabels it.
        /// </summary>
        private readonly DescribableContentViewModel<ReinforcementTypeViewModel>
          m_reinforcementTypes;
        /// <summary>
        /// Backs Options. Its Input selection mirrors Position.Material.ConcreteEdgeFailureType,
        /// and its DesignCode follows Position.Common.DesignCode.
        /// </summary>
        private readonly DescribableContentViewModel<ReinforcementOptionViewModel>
          m_reinforcementOptions;

        private readonly PropertyChangedListener<ReinforcementOptionViewModel>
          m_optionListener;
        private readonly PropertyChangedListener<ReinforcementTypeViewModel>
          m_typeListener;

        #endregion

        #region DataContext

        /// <summary>
        /// Gets view header content.
        /// </summary>
        public string Header_Description
        {
            get { return ReinforcementResource.Reinforcement; }
        }

        public MeasurementUnit<Linear> ReinforcementLinearUnit
        {
            get { return GetValue<MeasurementUnit<Linear>>(ReinforcementLinearUnitProperty); }
            private set { SetValue(ReinforcementLinearUnitKey, value); }
        }

        /// <summary>
        /// Gets diameter label.
        /// </summary>
        public string Diameter_Description
        {
            get { return ReinforcementResource.Diameter; }
        }

        public string Diameter_Notation
        {
            get { return GetValue<string>(DiameterNotationProperty); }
            set { SetValue(DiameterNotationProperty, value); }
        }

        public string Diameter_Index
        {
            get { return GetValue<string>(DiameterIndexProperty); }
            set { SetValue(DiameterIndexProperty, value); }
        }

        public ICollectionView Diameter_List
        {
            get { return GetValue<ICollectionView>(DiameterListProperty); }
            set { SetValue(DiameterListProperty, value); }
        }

        public string fyk_Description
        {
            get { return GetValue<string>(fykDescriptionProperty); }
            set { SetValue(fykDescriptionProperty, value); }
        }

        /// <summary>
        /// Unit in which fyk_Value reads and writes the model's Fyk. setVisibility(type) sets it to
        /// MPa under EOTAAUS and to MN_m2 otherwise.
        /// </summary>
        public MeasurementUnit<Distributedload> fykUnit_Value
        {
            get { return GetValue<MeasurementUnit<Distributedload>>(fykUnitValueProperty); }
            set { SetValue(fykUnitValueProperty, value); }
        }
        /// <summary>
        /// The getter formats Fyk in fykUnit_Value with no decimals, so 500.4 shows as 500. The
        /// setter parses with the current culture; text that does not parse is ignored and raises
        /// no change notification.
        /// </summary>
        public string fyk_Value
        {
            get
            {
                return Position.Reinforcement.Fyk[fykUnit_Value].ToString("0");
            }
            set
            {
                double tempValue = 0.0;
                if (double.TryParse(value, out tempValue))
                {
                    Position.Reinforcement.Fyk[fykUnit_Value] = tempValue;
                    firePropertyChangedEvent("fyk_Value");
                }
            }
        }
        /// <summary>
        /// Reads and writes the flag directly on Position.Reinforcement and raises the change
        /// notification itself.
        /// </summary>
        public bool fyk_IsEditable
        {
            get
            {
                return Position.Reinforcement.FykIsEditable;
            }
            set
            {
                Position.Reinforcement.FykIsEditable = value;
                firePropertyChangedEvent("fyk_IsEditable");
            }
        }
        public ICollectionView GammaMs_List
        {
            get { return GetValue<ICollectionView>(GammaMsListProperty); }
            set { SetValue(GammaMsListProperty, value); }
        }

        public IOperand GammaMs_Description
        {
            get { return gammaMs_Description; }
        }

        /// <summary>
        /// Gets or sets a value that indicates the visibility of the diameter.
        /// </summary>
        public bool Diameter_Visibility
        {
            get { return GetValue<bool>(DiameterVisibilityProperty); }
            set { SetValue(DiameterVisibilityProperty, value); }
        }

        public bool GammaMs_Visibility
        {
            get { return GetValue<bool>(GammaMsVisibilityProperty); }
            set { SetValue(GammaMsVisibilityProperty, value); }
        }

        public DescribableContentViewModel<ReinforcementTypeViewModel> Types
        {
            get { return m_reinforcementTypes; }
        }

        public DescribableContentViewModel<ReinforcementOptionViewModel> Options
        {
            get { return m_reinforcementOptions; }
        }

        #endregion

        #region PropertyChangedListener

        /// <summary>
        /// "IModel" resynchronises every selection, list and visibility flag from the current
        /// Position. The dotted names update only what depends on that model property, and any
        /// other name is ignored.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            switch (propertyName)
            {
                case "IModel":
                    // Runs first because, for design codes outside its set, it overwrites
                    // ConcreteEdgeFailureType. The value read a few lines below must already
                    // reflect that overwrite.
                    setVisibility();

                    Types.Input.SelectedItem = Position.Reinforcement.Type;
                    setVisibility(Position.Reinforcement.Type);

                    var concreteOptionType = Position.Material.ConcreteEdgeFailureType;
                    // The option view is refreshed before selecting, so its filter already matches
                    // the current cracked-concrete setting when the selection is applied.
                    Options.Input.View.Refresh();
                    Options.Input.SelectedItem = concreteOptionType;
                    Options.Input.DesignCode = Position.Common.DesignCode;

                    selectDiameter(Position.Reinforcement.Diameter[this.ReinforcementLinearUnit]);
                    firePropertyChangedEvent("fyk_Value");
                    firePropertyChangedEvent("fyk_IsEditable");
                    m_reinforcementTypes.Input.SelectedItem = Position.Reinforcement.Type;
                    // Both list filters depend on the design code, so both lists are refreshed and
                    // their current items reselected from the model.
                    DiameterRefresh();
                    GammaMsRefresh();
                    
                    break;
                case "Reinforcement.Diameter":
                    selectDiameter(Position.Reinforcement.Diameter[this.ReinforcementLinearUnit]);
                    break;
                case "Reinforcement.Type":
                    m_reinforcementTypes.Input.SelectedItem = Position.Reinforcement.Type;
                    setVisibility(Position.Reinforcement.Type);
                    break;
                case "Material.ConcreteEdgeFailureType":
                    Options.Input.SelectedItem = Position.Material.ConcreteEdgeFailureType;
                    Options.Input.View.Refresh();
                    setVisibility(Position.Reinforcement.Type);
                    break;
                // The option filter depends on CrackedConcrete, so only the set of visible options
                // changes here.
                case "Material.CrackedConcrete":
                    Options.Input.View.Refresh();
                    break;
                // A new design code can force the edge-failure type, change the option labels
                // through DesignCode and change both list filters, so all of these are recomputed.
                case "Common.DesignCode":
                    setVisibility();
                    Options.Input.View.Refresh();
                    Options.Input.DesignCode = Position.Common.DesignCode;
                    setVisibility(Position.Reinforcement.Type);
                    GammaMsRefresh();
                    DiameterRefresh();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Items are diameters in ReinforcementLinearUnit, and each is converted to mm for the
        /// range check. From 6, 8, 10, 12 and 16 mm, EOTAAUS keeps 10, 12 and 16, while every other
        /// code keeps 6, 8, 10 and 12.
        /// </summary>
        private bool DiameterFilter(object item)
        {
            var linear = Linear.Create((double)item, ReinforcementLinearUnit);
            if (Position.Common.DesignCode == EDesignCode.EOTAAUS)
                return linear.Value(Linear.mm) >= 10 && linear.Value(Linear.mm) <= 16;
            else
                return linear.Value(Linear.mm) >= 6 && linear.Value(Linear.mm) <= 12;
        }
        /// <summary>
        /// Under EOTA every gamma-Ms value passes. Otherwise only a value within 0.0001 of 1.15
        /// passes, so 1.15 stays and 1.5 is hidden.
        /// </summary>
        private bool OnGammaMsFilter(object item)
        {
            return  Position.Common.DesignCode == EDesignCode.EOTA || Math.Abs((double)item - 1.15) < 0.0001;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// When a new diameter or gamma-Ms view is assigned, the CurrentChanged handler moves from
        /// the old view to the new one, so only the current view writes back to the model. The
        /// model's value is then selected in the new view.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == DiameterListProperty)
            {
                if (args.OldValue != null)
                    ((ICollectionView)args.OldValue).CurrentChanged -= OnDiameterChanged;
                if (args.NewValue != null)
                {
                    ((ICollectionView)args.NewValue).CurrentChanged += OnDiameterChanged;
                    // The filter is set on each new view because views made by createCollection
                    // carry none.
                    Diameter_List.Filter = DiameterFilter;
                    selectDiameter(Position.Reinforcement.Diameter[this.ReinforcementLinearUnit]);
                }
            }
            else if (args.Property == ReinforcementLinearUnitProperty)
            {
                // A unit change rebuilds the list from the same five diameters fixed in mm,
                // converted into the new unit. In mm they read 6, 8, 10, 12 and 16.
                Diameter_List = createCollection
                    (new Linear[]
                    {
                        Linear.Create(6,Linear.mm),
                        Linear.Create(8,Linear.mm),
                        Linear.Create(10,Linear.mm),
                        Linear.Create(12,Linear.mm),
                        Linear.Create(16,Linear.mm)
                    });
                // The model's diameter is read in the new unit, so it can equal the converted list
                // items.
                selectDiameter(Position.Reinforcement.Diameter[this.ReinforcementLinearUnit]);
            }
            if (args.Property == GammaMsListProperty)
            {
                if (args.OldValue != null)
                    ((ICollectionView)args.OldValue).CurrentChanged -= OnGammaMsChanged;
                if (args.NewValue != null)
                {
                    ((ICollectionView)args.NewValue).CurrentChanged += OnGammaMsChanged;
                    selectGammaMs(Position.Reinforcement.GammaMs);
                }
            }
            base.OnPropertyChanged(args);
        }
        /// <summary>
        /// Updates the descriptions and combo-box labels to the new culture. It then signals a
        /// change of all properties, so resource-backed getters such as Header_Description are read
        /// again.
        /// </summary>
        protected internal override void OnCultureChanged()
        {
            Types.Description = ReinforcementResource.TypeOfReinforcement;
            m_reinforcementTypes.Input.RefreshLanguage();
            Options.Description = ReinforcementResource.Options;
            m_reinforcementOptions.Input.RefreshLanguage();
            fireUpdateEvent();

            base.OnCultureChanged();
        }

        protected override void fireUpdateEvent()
        {
            // Under the INotifyPropertyChanged convention, an empty property name means that all
            // properties changed.
            firePropertyChangedEvent(string.Empty);
        }

        #endregion

        #region IMeasurementServiceListener

        /// <summary>
        /// Only the bolt linear unit matters here; other unit changes are ignored. Setting
        /// ReinforcementLinearUnit rebuilds the diameter list in that unit.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            if (propertyName == "BoltLinearUnit")
            {
                ReinforcementLinearUnit = MeasurementService.BoltLinearUnit;
            }
        }
        #endregion

        #region IPlusServiceListener

        /// <summary>
        /// Types.IsVisible depends on plusService.Enabled, so any change reported by the service
        /// recomputes visibility.
        /// </summary>
        private void plusService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            setVisibility(Position.Reinforcement.Type);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty collection when there is no Position; otherwise it holds every
        /// EReinforcementType value returned by Enum.GetValues.
        /// </summary>
        private ObservableCollection<EReinforcementType> getReinforcementTypes()
        {
            var types = new ObservableCollection<EReinforcementType>();

            if (Position == null)
                return types;

            foreach (EReinforcementType value in Enum.GetValues(typeof(EReinforcementType)))
            {
                types.Add(value);
            }

            return types;
        }

        /// <summary>
        /// Preselects the model's reinforcement type in the default view when the type is one of
        /// the listed values. Otherwise the view's current item is left as it is.
        /// </summary>
        private ICollectionView getReinforcementTypeView()
        {
            var types = getReinforcementTypes();

            var view = CollectionViewSource.GetDefaultView(types);

            if (Position != null)
            {
                var type = Position.Reinforcement.Type;
                if (types.Contains(type))
                {
                    view.MoveCurrentTo(type);
                }
            }

            return view;
        }

        private void setVisibility()
        {
            if (Position != null)
            {
                // The base class receives true only for the design codes listed here.
                base.setVisibility(
                       Position.Common.DesignCode == EDesignCode.EOTA
                    || Position.Common.DesignCode == EDesignCode.EOTA
                    || Position.Common.DesignCode == EDesignCode.ICC
                    || Position.Common.DesignCode == EDesignCode.ETACN
                    || Position.Common.DesignCode == EDesignCode.ETAD
                    || Position.Common.DesignCode == EDesignCode.EOTAAUS
                    );

                // For every other design code, the edge-failure type is forced to cracked concrete
                // without reinforcement.
                if (Position.Common.DesignCode != EDesignCode.EOTA
                    && Position.Common.DesignCode != EDesignCode.EOTA
                    && Position.Common.DesignCode != EDesignCode.ICC
                    && Position.Common.DesignCode != EDesignCode.ETACN
                    && Position.Common.DesignCode != EDesignCode.ETAD
                    && Position.Common.DesignCode != EDesignCode.EOTAAUS
                    )
                {
                    Position.Material.ConcreteEdgeFailureType = EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement;
                }
            }

        }

        /// <summary>
        /// The diameter row shows only for the non-cracked or little-distance edge-failure type.
        /// The type combo box also needs plusService.Enabled, and gamma-Ms also needs EOTA.
        /// </summary>
        private void setVisibility(EReinforcementType type)
        {
            Diameter_Visibility =
                 Position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance;
            Types.IsVisible = Diameter_Visibility && plusService.Enabled;
            GammaMs_Visibility = Diameter_Visibility && Position.Common.DesignCode == EDesignCode.EOTA;

            // EOTAAUS uses its own labels: d with index b, fsy and MPa. Other codes get no
            // notation, the Fyk resource label and MN_m2.
            Diameter_Notation = Position.Common.DesignCode == EDesignCode.EOTAAUS ? "d" : default;
            Diameter_Index = Position.Common.DesignCode == EDesignCode.EOTAAUS ? "b" : default;
            fyk_Description = Position.Common.DesignCode == EDesignCode.EOTAAUS ? "fsy" : ReinforcementResource.Fyk;
            fykUnit_Value = Position.Common.DesignCode == EDesignCode.EOTAAUS ? Distributedload.MPa : Distributedload.MN_m2;

        }


        /// <summary>
        /// The filter is reinstalled whenever the option view model reports a change while it has a
        /// View. Items are ComboBoxItemViewModel wrappers, so their content is unwrapped before
        /// OnOptionFilter sees it.
        /// </summary>
        private void OnOptionViewChanged(ReinforcementOptionViewModel viewModel, PropertyChangedEventArgs args)
        {
            if (viewModel.View != null)
            {
                viewModel.View.Filter = o => OnOptionFilter(((ComboBoxItemViewModel<EConcreteEdgeFailureType>)o).Content);
            }
        }

        /// <summary>
        /// With cracked concrete, or with no Position, the three reinforcement-based options are
        /// hidden, and the little-distance option is also hidden under ICC. Other values, such as
        /// cracked concrete without reinforcement, always pass.
        /// </summary>
        private bool OnOptionFilter(EConcreteEdgeFailureType type)
        {
            switch (type)
            {
                case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    return Position != null && Position.Material.CrackedConcrete == ECrackedConcreteType.NonCracked
                        && !(Position.Common.DesignCode == EDesignCode.ICC);
                case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    return Position != null && Position.Material.CrackedConcrete == ECrackedConcreteType.NonCracked;
                case EConcreteEdgeFailureType.CalculatedReinforcement:
                    return Position != null && Position.Material.CrackedConcrete == ECrackedConcreteType.NonCracked;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Writes the chosen option into the model, and does nothing when there is no Position.
        /// </summary>
        private void OnOptionChanged(ReinforcementOptionViewModel viewModel, PropertyChangedEventArgs args)
        {
            if (Position != null)
            {
                Position.Material.ConcreteEdgeFailureType = viewModel.SelectedItem;
            }
        }

        private void OnReinforcementTypeChanged(ReinforcementTypeViewModel sender, PropertyChangedEventArgs args)
        {
            Position.Reinforcement.Type = sender.SelectedItem;
        }

        #endregion

        /// <summary>
        /// Creates a collection to the specified list.
        /// </summary>
        /// <param name="collection">List that contains the items.</param>
        /// <returns>Returns a collection view to the list.</returns>
        private ICollectionView createCollection(IEnumerable<Linear> collection)
        {
            // Each Linear becomes a plain double in ReinforcementLinearUnit via cq, which is why
            // DiameterFilter and OnDiameterChanged cast items to double.
            return CollectionViewSource.GetDefaultView(collection.Select(value => cq(value)));
        }

        private ICollectionView createCollection(IEnumerable<double> collection)
        {
            return CollectionViewSource.GetDefaultView(collection.Select(value => value));
        }

        private double cq(Linear value)
        {
            return value.Value(ReinforcementLinearUnit);
        }

        /// <summary>
        /// The current item is a double in ReinforcementLinearUnit and is stored in that unit. A
        /// null current item, as in an empty filtered view, leaves the model unchanged.
        /// </summary>
        private void OnDiameterChanged(object sender, EventArgs e)
        {
            if (Diameter_List.CurrentItem != null)
                Position.Reinforcement.Diameter[this.ReinforcementLinearUnit] = (double)Diameter_List.CurrentItem;
        }

        private void OnGammaMsChanged(object sender, EventArgs e)
        {
            if (GammaMs_List.CurrentItem != null)
                Position.Reinforcement.GammaMs = (double)GammaMs_List.CurrentItem;
        }
        /// <summary>
        /// Selects the specified diameter. If the diameter is not available, the diameter
        /// is moved to the first item inside the array.
        /// </summary>
        private void selectDiameter(double value)
        {
            // Matching uses double equality, so the model value must equal a list entry in the
            // current unit. A fallback to the first item that changes the current item also writes
            // that item to the model through OnDiameterChanged.
            var synonyms = Diameter_List;
            if (!synonyms.Contains(value))
            {
                synonyms.MoveCurrentToFirst();
            }
            else
            {
                synonyms.MoveCurrentTo(value);
            }
        }
        /// <summary>
        /// Follows the same rule as selectDiameter, for gamma-Ms; a fallback to the first item
        /// reaches the model through OnGammaMsChanged.
        /// </summary>
        private void selectGammaMs(double value)
        {
            var synonyms = GammaMs_List;
            if (!synonyms.Contains(value))
            {
                synonyms.MoveCurrentToFirst();
            }
            else
            {
                synonyms.MoveCurrentTo(value);
            }
        }

        /// <summary>
        /// Refresh reapplies the filter and can drop the current item, so the model's diameter is
        /// selected again afterwards.
        /// </summary>
        private void DiameterRefresh()
        {
            Diameter_List.Refresh();
            selectDiameter(Position.Reinforcement.Diameter[this.ReinforcementLinearUnit]);
        }
        private void GammaMsRefresh()
        {
            GammaMs_List.Refresh();
            selectGammaMs(Position.Reinforcement.GammaMs);
        }
    }
}
