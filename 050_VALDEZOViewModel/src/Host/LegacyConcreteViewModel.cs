/*
 * Builds the view model for the concrete and reinforcement input page. It exposes combo boxes, a
 * check box, a cover measurement and a lambda input, and links them to the current position's
 * material, geometry and common data. The constructor creates every child view model first. Then,
 * outside design mode, it registers bindings in m_bindings that copy values between the model and
 * these controls and derive visibility, enabled state and default values from the design code,
 * loading and concrete choices. A culture-change controller re-reads every localized text when the
 * language changes.
 */
using FentaVan.Bindings;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using FentaVan.Windows.ViewModels;
using SellaVia.Common;
using SellaVia.Measurement;
using SellaVia.WPF.Controlls;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.Reinforcement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace VALDEZO.ViewModel.Host
{
    /// <summary>
    /// View model behind the concrete/reinforcement input; most of its behaviour is defined by the
    /// binding graph built in the constructor rather than by its members.
    /// </summary>
    public class LegacyConcreteViewModel : AbstractBindableViewModel
    {
        #region Static Fields

        /// <summary>
        /// Event args are created once and reused, so raising PropertyChanged for Header or
        /// MeasurementService allocates nothing.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_headerArgs = EventExtensions.CreatePropertyChangedArgs<LegacyConcreteViewModel>(o => o.Header);
        private static readonly PropertyChangedEventArgs m_measurementServiceArgs = EventExtensions.CreatePropertyChangedArgs<LegacyConcreteViewModel>(o => o.MeasurementService);

        #endregion Static Fields

        #region Private Fields

        /// <summary>
        /// Calls OnCultureChanged when the culture changes; it is created and started at the end of
        /// the constructor.
        /// </summary>
        private readonly IBackgroundController m_cultureChangeController;
        /// <summary>
        /// Supplies the main linear unit and its number format for the concrete cover input; the
        /// bindings read it through the MeasurementService property.
        /// </summary>
        private IMeasurementService m_measurementService;
        private readonly MaterialInputControlViewModel m_materialInput;
        private readonly InputMeasurementViewModel m_concreteCover;
        private readonly ReinforcementInputControlViewModel m_reinforcementInput;
        /// <summary>
        /// Gives access to the position model that every model-side binding reads and writes; it is
        /// only created outside design mode and stays null in the designer.
        /// </summary>
        private readonly PositionProvider m_positionProvider;
        private readonly ComboBoxViewModelV2<ECrackedConcreteType> m_concreteCondition;
        private readonly ComboBoxViewModelV2<EEdgeReinforcementType> m_edgeReinforcementType;
        private readonly ComboBoxViewModelV2<bool> m_reinforcedConcrete;
        private readonly ComboBoxViewModelV2<EConcreteWeight> m_concreteWeight;
        private readonly ComboBoxViewModelV2<EConcreteWeightLight> m_concreteWeightLight;
        /// <summary>
        /// Input for the modification factor lambda; its header carries only the symbol, and its
        /// value is bound two-way to the model's ModificationFactorLambda.
        /// </summary>
        private readonly InputViewModel<HeaderViewModel, TwoWayTextViewModel<double>> m_lambda;
        private readonly CheckBoxViewModel m_additionalReinforcementY;
        private string m_header = string.Empty;
        private readonly IVarNameService m_varNameService;

        #endregion Private Fields

        #region Public Constructors

        public LegacyConcreteViewModel()
        {
            // Set before the children are built so the header text exists even in design mode,
            // where no bindings run.
            Header = Resources.MenuResource.ConcreteReinforcement;
            m_materialInput = new MaterialInputControlViewModel();
            m_concreteCover = new InputMeasurementViewModel()
            {
                Header = ViewModelFactory.CreateHeader(Resources.GeometryResource.ConcreteCoverBack),
                Content = new MeasurementViewModel() { ValueType = ValueTypeOf.Linear },
            };
            m_reinforcementInput = new VALDEZO.ViewModel.Reinforcement.ReinforcementInputControlViewModel();
            // Each combo box gets a Convert overload below as its text converter, so the item
            // labels come from the resources of the current culture.
            m_concreteCondition = ViewModelFactory.CreateComboBox<ECrackedConcreteType>(Convert);
            m_edgeReinforcementType = ViewModelFactory.CreateComboBox<EEdgeReinforcementType>(Convert);
            // Only this combo box is given an explicit item list (false, then true) and an
            // explicit selection of false.
            m_reinforcedConcrete = ViewModelFactory.CreateComboBox<bool>(ConvertReinforcedConcrete, new[] { false, true }, false);
            m_concreteWeight = ViewModelFactory.CreateComboBox<EConcreteWeight>(Convert);
            m_concreteWeightLight = ViewModelFactory.CreateComboBox<EConcreteWeightLight>(Convert);
            m_lambda = ViewModelFactory.CreateInput(() => ViewModelFactory.CreateHeader(string.Empty, string.Empty, "λ"), () => ViewModelFactory.CreateTwoWayText<double>());
            m_additionalReinforcementY = new CheckBoxViewModel()
            {
                Content = Resources.ReinforcementResource.SupplementaryReinforcementForYDirection,
            };
            // Starts with the three options for cracked concrete; once bindings exist, they
            // replace the items whenever the model's CrackedConcrete value changes.
            ReinforcementOptionsEota =
                new DescribableContentViewModel<ReinforcementOptionViewModel>()
                {
                    Input = new ReinforcementOptionViewModel()
                    {
                        Items = GetItemsForReinforcementEota(ECrackedConcreteType.Cracked),
                        DesignCode = EDesignCode.ETAD
                    }
                };
            m_varNameService = ApplicationServices.getService<IVarNameService>();

            // In the designer no services or position model are available, so every binding below
            // is skipped and the controls keep their constructed state.
            if (!ViewModelBase.IsDesignMode)
            {
                var viewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
                m_positionProvider = new PositionProvider(viewController);
                // Two-way links between the material model and the combo boxes and lambda input;
                // the last argument is the value given for each pair, such as Cracked, normal,
                // false or 0.0.
                m_bindings.AddTwoWay(() => m_positionProvider.Model.Material.CrackedConcrete, () => ConcreteCondition.SelectedItem, ECrackedConcreteType.Cracked);
                m_bindings.AddTwoWay(() => m_positionProvider.Model.Material.EdgeReinforcement, () => m_edgeReinforcementType.SelectedItem, EEdgeReinforcementType.normal);
                m_bindings.AddTwoWay(() => m_positionProvider.Model.Material.IsReinforcedConcrete, () => m_reinforcedConcrete.SelectedItem, false);
                m_bindings.AddTwoWay(() => m_positionProvider.Model.Material.ConcreteWeight, () => ConcreteWeight.SelectedItem, EConcreteWeight.Normal);
                m_bindings.AddTwoWay(() => m_positionProvider.Model.Material.ConcreteWeightLight, () => ConcreteWeightLight.SelectedItem, EConcreteWeightLight.AllLightWeight);
                m_bindings.AddTwoWay(() => m_positionProvider.Model.Material.ModificationFactorLambda, () => Lambda.Content.Value, 0.0);

                // Derives lambda from the lightweight type: AllLightWeight gives 0.75,
                // SandLightWeight gives 0.85, and Userdefined returns the lambda already stored,
                // so a typed value is kept.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Material.ConcreteWeightLight,
                    () => m_positionProvider.Model.Material.ModificationFactorLambda,
                    ConvertConcreteWeightLightToLambda, 0.0);

                // Derives lambda when the concrete weight changes: Normal always gives 1.0; Light
                // falls back to the lightweight rule, e.g. Light with SandLightWeight gives 0.85.
                // This overwrites any lambda typed in unless Userdefined is selected.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Material.ConcreteWeight,
                    () => m_positionProvider.Model.Material.ModificationFactorLambda,
                    modeldata =>
                        modeldata == EConcreteWeight.Normal ?
                        1.0 :
                        ConvertConcreteWeightLightToLambda(m_positionProvider.Model.Material.ConcreteWeightLight), 0.0
                );

                // One-way only: the cover measurement shows the model's ConcreteCoverBack object
                // as its content model.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Geometry.ConcreteCoverBack, () => ConcreteCover.Content.Model, null);
                // Maps the check box to a failure type: checked writes
                // CrackedConcreteAndReinforcement, unchecked writes
                // CrackedConcreteWithoutReinforcement, and the check box is ticked only when the
                // model holds CrackedConcreteAndReinforcement.
                m_bindings.AddTwoWay(() => m_positionProvider.Model.Material.ConcreteEdgeFailureType,
                    () => AdditionalReinforcementY.IsChecked,
                    modelData => modelData == EConcreteEdgeFailureType.CrackedConcreteAndReinforcement,
                    viewModelData => viewModelData ? EConcreteEdgeFailureType.CrackedConcreteAndReinforcement : EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement,
                    false);
                // Replaces the option list when the cracked state changes; the selected option is
                // bound separately on the next line to ConcreteAllEdgeFailureType.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Material.CrackedConcrete, () => ReinforcementOptionsEota.Input.Items, GetItemsForReinforcementEota);
                m_bindings.AddTwoWay(() => m_positionProvider.Model.Material.ConcreteAllEdgeFailureType, () => ReinforcementOptionsEota.Input.SelectedItem, EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement);
                // The edge reinforcement choice is shown for DiBt, ETAD, ETACN and EOTA and hidden
                // for every other design code.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Common.DesignCode,
                                     () => m_edgeReinforcementType.IsVisible,
                                     modelData =>
                                     {
                                         switch (modelData)
                                         {
                                             case EDesignCode.DiBt:
                                             case EDesignCode.ETAD:
                                             case EDesignCode.ETACN:
                                             case EDesignCode.EOTA:
                                                 return true;

                                             default:
                                                 return false;
                                         }
                                     });

                m_bindings.AddOneWay(() => m_positionProvider.Model.Common.DesignCode,
                                     () => m_reinforcedConcrete.IsVisible,
                                     modelData => modelData == EDesignCode.ICC);

                // The concrete unit selection is visible for ICC and EOTA.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Common.DesignCode,
                                     () => m_materialInput.ConcreteInput.Model.ConcreteSelection.IsConcreteUnitVisible,
                                     modelData => modelData == EDesignCode.ICC || modelData == EDesignCode.EOTA);

                m_bindings.AddOneWay(() => m_positionProvider.Model.Common.DesignCode,
                                    () => m_materialInput.ConcreteInput.Model.ConcreteSelection.IsConcreteUnitVisible,
                                    modelData => modelData == EDesignCode.ICC || modelData == EDesignCode.EOTA);

                // Concrete weight, and through the next bindings the lightweight type and lambda,
                // apply only under ICC.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Common.DesignCode,
                                    () => ConcreteWeight.IsVisible,
                                    modelData => modelData == EDesignCode.ICC);

                // The lightweight type is visible only when ConcreteWeight is visible and Light is
                // selected; this binding and the next one each react to one of the two conditions,
                // so a change of either recomputes the result.
                m_bindings.AddOneWay(() => ConcreteWeight.IsVisible,
                                     () => ConcreteWeightLight.IsVisible,
                                     modelData => modelData && ConcreteWeight.SelectedItem == EConcreteWeight.Light);

                m_bindings.AddOneWay(() => ConcreteWeight.SelectedItem,
                                     () => ConcreteWeightLight.IsVisible,
                                     modelData => modelData == EConcreteWeight.Light && ConcreteWeight.IsVisible);

                // Ties the header and content visibility to the input's own visibility, and the
                // content's enabled state to the input's enabled state, so the pairs below only
                // need to set Lambda.IsVisible.
                m_bindings.AddTwoWay(() => Lambda.IsVisible, () => Lambda.Header.IsVisible, false);
                m_bindings.AddTwoWay(() => Lambda.IsVisible, () => Lambda.Content.IsVisible, false);
                m_bindings.AddTwoWay(() => Lambda.IsEnabled, () => Lambda.Content.IsEnabled, false);

                // Lambda visibility uses the same two-source rule as the lightweight type: visible
                // only with ICC and Light selected.
                m_bindings.AddOneWay(() => ConcreteWeight.IsVisible,
                                     () => Lambda.IsVisible,
                                     modelData => modelData && ConcreteWeight.SelectedItem == EConcreteWeight.Light, false);

                m_bindings.AddOneWay(() => ConcreteWeight.SelectedItem,
                                     () => Lambda.IsVisible,
                                     modelData => modelData == EConcreteWeight.Light && ConcreteWeight.IsVisible, false);

                // The lambda value can only be edited when Userdefined is chosen; for the other
                // lightweight types it comes from the fixed factors.
                m_bindings.AddOneWay(() => ConcreteWeightLight.SelectedItem,
                                     () => Lambda.Content.IsEnabled,
                                     modelData => modelData == EConcreteWeightLight.Userdefined, false);
                // The Y-direction reinforcement check box needs both ETAD or EOTA and cracked
                // concrete; this binding reacts to the design code and the next one to the cracked
                // state, each reading the other value directly.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Common.DesignCode, () => AdditionalReinforcementY.IsVisible, modelData =>
                {
                    return
                    (modelData == EDesignCode.ETAD || modelData == EDesignCode.EOTA) &&
                    ConcreteCondition.SelectedItem == ECrackedConcreteType.Cracked;
                }, false);

                m_bindings.AddOneWay(() => ConcreteCondition.SelectedItem, () => AdditionalReinforcementY.IsVisible, modelData =>
                {
                    return
                    (m_positionProvider.Model.Common.DesignCode == EDesignCode.ETAD || m_positionProvider.Model.Common.DesignCode == EDesignCode.EOTA) &&
                    modelData == ECrackedConcreteType.Cracked;
                }, false);

                // The concrete condition can be changed by the user only when the loading is not
                // Static.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Common.Loading.Loading, () => ConcreteCondition.IsEnabled, modelData =>
                {
                    return modelData != ELoading.Static;
                });

                // The reinforcement option group is visible only for the ETAD and EOTA design
                // codes.
                m_bindings.AddOneWay(() => m_positionProvider.Model.Common.DesignCode, () => ReinforcementOptionsEota.IsVisible, modelData => modelData == EDesignCode.ETAD || modelData == EDesignCode.EOTA, false);

                // Builds the concrete unit label from the variable name for Material.Concrete plus
                // the unit symbol: psi under ICC, MPa for every other code.
                m_bindings.AddOneWay(
                    () => m_positionProvider.Model.Common.DesignCode,
                    () => m_materialInput.ConcreteInput.Model.ConcreteSelection.ConcreteUnit,
                    modelData => modelData == EDesignCode.ICC ? $"{m_varNameService["Material.Concrete"]}[{Distributedload.psi.Symbol}]" : $"{m_varNameService["Material.Concrete"]}[{Distributedload.MPa.Symbol}]"
                );

                // When the provider already points at the view controller's model, each binding
                // registered so far is forced to update its target, so the controls show the
                // existing model values at once.
                if (m_positionProvider.Model == viewController.Model)
                {
                    foreach (var bindingNode in m_bindings)
                        bindingNode.ForceTargetUpdate();
                }

                // Added after the forced update, so the cover's unit and number format follow
                // MeasurementService.MainLinearUnit and are not part of that initial push.
                m_bindings.AddOneWay(() => MeasurementService.MainLinearUnit, () => ConcreteCover.Header.Unit);
                m_bindings.AddOneWay(() => MeasurementService.MainLinearUnit, () => ConcreteCover.Content.Unit);
                m_bindings.AddOneWay(() => MeasurementService.MainLinearUnit, () => ConcreteCover.Content.NumberFormat, unit => MeasurementService.Format(unit));
            }
            m_cultureChangeController = new CultureChangeController(OnCultureChanged);
            m_cultureChangeController.Start();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Raises PropertyChanged only when the text actually differs, so repeating the same
        /// culture text notifies nothing.
        /// </summary>
        public string Header
        {
            get { return m_header; }
            set
            {
                if (!string.Equals(m_header, value))
                {
                    m_header = value;
                    firePropertyChangedEvent(m_headerArgs);
                }
            }
        }

        /// <summary>
        /// Compared by reference: assigning the same service instance again does not notify, and
        /// the unit bindings above are refreshed only when a different service is set.
        /// </summary>
        public IMeasurementService MeasurementService
        {
            get { return m_measurementService; }
            set
            {
                if (!ReferenceEquals(m_measurementService, value))
                {
                    m_measurementService = value;
                    firePropertyChangedEvent(m_measurementServiceArgs);
                }
            }
        }

        /// <summary>
        /// Calls OnLoaded on the material input with this view model as sender every time the
        /// property is read, and then returns it.
        /// </summary>
        public MaterialInputControlViewModel MaterialInput
        {
            get
            {
                m_materialInput.OnLoaded(this, null);
                return m_materialInput;
            }
        }

        public InputMeasurementViewModel ConcreteCover
        {
            get { return m_concreteCover; }
        }

        public ReinforcementInputControlViewModel ReinforcementInput
        {
            // Like MaterialInput, every read of this property calls OnLoaded on the reinforcement
            // input before returning it.
            get { m_reinforcementInput.OnLoaded(this, null); return m_reinforcementInput; }
        }

        public ComboBoxViewModelV2<ECrackedConcreteType> ConcreteCondition
        {
            get { return m_concreteCondition; }
        }

        public ComboBoxViewModelV2<EEdgeReinforcementType> EdgeReinforcementType
        {
            get { return m_edgeReinforcementType; }
        }

        public ComboBoxViewModelV2<bool> ReinforcedConcrete
        {
            get { return m_reinforcedConcrete; }
        }

        public ComboBoxViewModelV2<EConcreteWeight> ConcreteWeight
        {
            get { return m_concreteWeight; }
        }

        public ComboBoxViewModelV2<EConcreteWeightLight> ConcreteWeightLight
        {
            get { return m_concreteWeightLight; }
        }

        public InputViewModel<HeaderViewModel, TwoWayTextViewModel<double>> Lambda
        {
            get { return m_lambda; }
        }

        public CheckBoxViewModel AdditionalReinforcementY
        {
            get { return m_additionalReinforcementY; }
        }

        /// <summary>
        /// Set only in the constructor; its items and visibility come from the bindings on cracked
        /// state and design code.
        /// </summary>
        public DescribableContentViewModel<ReinforcementOptionViewModel> ReinforcementOptionsEota { get; }

        #endregion Public Properties

        #region Protected Internal Methods

        /// <summary>
        /// Re-reads every localized text: the header, the cover description, the labels of the
        /// combo boxes and options, and the check box text. Selected values are not changed.
        /// </summary>
        protected internal void OnCultureChanged()
        {
            Header = Resources.MenuResource.ConcreteReinforcement;
            ConcreteCover.Header.Description = Resources.GeometryResource.ConcreteCoverBack;
            m_concreteCondition.RefreshLanguage();
            m_edgeReinforcementType.RefreshLanguage();
            m_reinforcedConcrete.RefreshLanguage();
            m_concreteWeight.RefreshLanguage();
            m_concreteWeightLight.RefreshLanguage();
            m_additionalReinforcementY.Content = Resources.ReinforcementResource.SupplementaryReinforcementForYDirection;
            ReinforcementOptionsEota.Input.RefreshLanguage();
        }

        #endregion Protected Internal Methods

        #region Private Methods

        /// <summary>
        /// Label converter for the cracked state combo box; any value other than Cracked or
        /// NonCracked throws ArgumentException.
        /// </summary>
        private string Convert(ECrackedConcreteType type)
        {
            switch (type)
            {
                case ECrackedConcreteType.Cracked:
                    return Resources.MaterialResource.CrackedConcrete;

                case ECrackedConcreteType.NonCracked:
                    return Resources.MaterialResource.UncrackedConcrete;

                default:
                    throw new ArgumentException("Ungültiger Enumwert", nameof(type));
            }
        }

        /// <summary>
        /// Label converter for the edge reinforcement type; only normal and compact have texts, any
        /// other value throws.
        /// </summary>
        private string Convert(EEdgeReinforcementType type)
        {
            switch (type)
            {
                case EEdgeReinforcementType.normal:
                    return Resources.ReinforcementResource.NormalReinforcement;

                case EEdgeReinforcementType.compact:
                    return Resources.ReinforcementResource.DenseReinforcement;

                default:
                    throw new ArgumentException("Ungültiger Enumwert", nameof(type));
            }
        }

        /// <summary>
        /// Label converter for the reinforced-concrete combo box: true reads as reinforced
        /// concrete, false as normal concrete.
        /// </summary>
        private string ConvertReinforcedConcrete(bool value) => value ?
            Resources.ReinforcementResource.ReinforcedConcrete :
            Resources.ReinforcementResource.NormalConcrete;

        /// <summary>
        /// Label converter for concrete weight; Normal and Light are the only values handled.
        /// </summary>
        private string Convert(EConcreteWeight value)
        {
            switch (value)
            {
                case EConcreteWeight.Normal:
                    return Resources.MaterialResource.NormalweightConcrete;

                case EConcreteWeight.Light:
                    return Resources.MaterialResource.LightweightConcrete;

                default:
                    throw new ArgumentException("Ungültiger Enumwert", nameof(value));
            }
        }

        /// <summary>
        /// Label converter for the lightweight type; AllLightWeight, SandLightWeight and
        /// Userdefined are the only values handled.
        /// </summary>
        private string Convert(EConcreteWeightLight value)
        {
            switch (value)
            {
                case EConcreteWeightLight.AllLightWeight:
                    return Resources.MaterialResource.AllLightweight;

                case EConcreteWeightLight.SandLightWeight:
                    return Resources.MaterialResource.SandLightweight;

                case EConcreteWeightLight.Userdefined:
                    return Resources.MaterialResource.UserDefined;

                default:
                    throw new ArgumentException("Ungültiger Enumwert", nameof(value));
            }
        }

        /// <summary>
        /// Fixed lambda factors for the lightweight types; Userdefined returns the model's current
        /// lambda, so when a binding writes it back the stored value is unchanged. Reading it
        /// requires the position provider.
        /// </summary>
        private double ConvertConcreteWeightLightToLambda(EConcreteWeightLight value)
        {
            switch (value)
            {
                case EConcreteWeightLight.AllLightWeight:
                    return 0.75;

                case EConcreteWeightLight.SandLightWeight:
                    return 0.85;
                case EConcreteWeightLight.Userdefined:
                    return m_positionProvider.Model.Material.ModificationFactorLambda;
                default:
                    throw new ArgumentException("Ungültiger Enumwert", nameof(value));
            }
        }

        /// <summary>
        /// NonCracked concrete offers only CrackedConcreteWithoutReinforcement; every other state
        /// offers that option plus NonCrackedConcreteOrReinforcementWithLittleDistance and
        /// CalculatedReinforcement, in that order.
        /// </summary>
        private IEnumerable<EConcreteEdgeFailureType> GetItemsForReinforcementEota(ECrackedConcreteType concreteCondition)
        {
            if (concreteCondition == ECrackedConcreteType.NonCracked)
            {
                return new[] { EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement };
            }
            return new[] { EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement, EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance, EConcreteEdgeFailureType.CalculatedReinforcement };
        }

        #endregion Private Methods
    }
}
