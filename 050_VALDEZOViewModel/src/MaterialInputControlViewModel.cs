/*
 * Presents the concrete material settings of the current position for binding, mostly by reading
 * and writing Position.Material and Position.Common directly. A concrete input model is wrapped in
 * a provider, and outside design mode two controllers link it to the position through one shared
 * position provider. ModelPropertyChanged maps model property paths to notifications for the
 * properties that depend on them. A change to static loading also forces the cracked concrete
 * state. The view model attaches to the controller on load, and a culture change refreshes the
 * concrete model's language before the base handling runs.
 */
using System;
using System.ComponentModel;
using VALDEZO.ViewModel.Resources;
using System.Resources;
using SellaVia.Data.WPF;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using Measurement = SellaVia.Measurement;
using VALDEZO.Services;
using SellaVia.Measurement;
using SellaVia.Common;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Implements IView publicly, so ModelPropertyChanged is also callable as an ordinary member.
    /// </summary>
    public class MaterialInputControlViewModel : ViewModelBase, IView
    {
        private readonly SimpleModelProvider<ConcreteInputModel> m_concreteInput;
        private readonly ConcreteInputPositionController m_concreteInputPositionController;
        private readonly PositionConcreteInputController m_positionConcreteInputController;

        private const string DEFAULT_CONCRETE = "C20/25";

        /// <summary>
        /// The concrete model is created even in design mode, so ConcreteInput is never null; only
        /// the controllers need a live controller and services.
        /// </summary>
        public MaterialInputControlViewModel()
        {
            /*
             * create synchronisation logic
             */
            this.m_concreteInput = new SimpleModelProvider<ConcreteInputModel> { Model = new ConcreteInputModel() };

            if (IsDesignMode == false)
            {
                // Both controllers are built on this one position provider and the same concrete
                // model provider.
                var positionProvider = new PositionProvider(ViewController);

                this.m_positionConcreteInputController = new PositionConcreteInputController(positionProvider, m_concreteInput, this.DesignCodeService, this.VarNameService);
                this.m_concreteInputPositionController = new ConcreteInputPositionController(m_concreteInput, positionProvider);
            }
        }

        public string Material_Header
        {
            get { return MaterialResource.MaterialHeader; }
        }

        /// <summary>
        /// Under EOTA this returns the psi unit symbol in square brackets; every other design code
        /// gives an empty string, so no unit is shown.
        /// </summary>
        public string ConcreteUnit_Value
        {
            get { return Position.Common.DesignCode == EDesignCode.EOTA
                      ? $"[{((MeasurementUnit)Measurement.Distributedload.psi).Symbol}]"
                      : string.Empty;
            }
        }

        [Obsolete("-> ConcreteInput")]
        public string Cracked_Description
        {
            get { return MaterialResource.Cracked; }
        }

        /// <summary>
        /// Works as one of a radio pair with IsNotCracked_Value: only a true value writes the
        /// position, and false is ignored because the other option's setter sets the opposite
        /// state.
        /// </summary>
        [Obsolete("-> ConcreteInput")]
        public bool IsCracked_Value 
        {
            get { return Position.Material.CrackedConcrete == ECrackedConcreteType.Cracked; }
            set { if (value == true) Position.Material.CrackedConcrete = ECrackedConcreteType.Cracked; }
        }

        [Obsolete("-> ConcreteInput")]
        public string NotCracked_Description
        {
            get { return MaterialResource.NotCracked; }
        }

        [Obsolete("-> ConcreteInput")]
        public bool IsNotCracked_Value
        {
            get { return Position.Material.CrackedConcrete == ECrackedConcreteType.NonCracked; }
            set { if (value == true) Position.Material.CrackedConcrete = ECrackedConcreteType.NonCracked; }
        }

        public string EdgeReinforcementType_Description
        {
            get { return ReinforcementResource.DenseReinforcementLocalToTheChannel; }
        }

        /// <summary>
        /// The setter writes only when the value differs, so setting the same value leaves the
        /// position untouched.
        /// </summary>
        public EEdgeReinforcementType EdgeReinforcementType
        {
            get { return this.Position.Material.EdgeReinforcement; }
            set { if (this.Position.Material.EdgeReinforcement != value) this.Position.Material.EdgeReinforcement = value; }
        }

        public bool IsEdgeReinforcementType_Visibility
        {
            get { return 
                        Position.Common.DesignCode == EDesignCode.EOTA ||
                        Position.Common.DesignCode == EDesignCode.EOTA ||
                        Position.Common.DesignCode == EDesignCode.EOTA ||
                        Position.Common.DesignCode == EDesignCode.EOTA ||
                        Position.Common.DesignCode == EDesignCode.EOTA;
            }
        }

        public bool ETA_Visibility
        {
            get
            {
                return
                    Position.Common.DesignCode == EDesignCode.EOTA ||
                    Position.Common.DesignCode == EDesignCode.EOTA ||
                    Position.Common.DesignCode == EDesignCode.EOTA ||
                    Position.Common.DesignCode == EDesignCode.EOTA ||
                    Position.Common.DesignCode == EDesignCode.EOTA ||
                    Position.Common.DesignCode == EDesignCode.EOTA;
            }
        }

        public string ReinforcedConcrete_Description
        {
            get { return ReinforcementResource.ReinforcedConcrete; }
        }

        /// <summary>
        /// The setter notifies for itself; ModelPropertyChanged also notifies on
        /// "Material.IsReinforcedConcrete" for changes made elsewhere.
        /// </summary>
        public bool IsReinforcedConcrete
        {
            get { return this.Position.Material.IsReinforcedConcrete; }
            set
            {
                if (this.Position.Material.IsReinforcedConcrete != value)
                {
                    this.Position.Material.IsReinforcedConcrete = value;
                    this.firePropertyChangedEvent("IsReinforcedConcrete");
                }
            }
        }

        /// <summary>
        /// The reinforced-concrete choice is offered only under the DiBt design code.
        /// </summary>
        public bool IsReinforcedConcrete_Visibility
        {
            get { return Position.Common.DesignCode == EDesignCode.DiBt; }
        }

        /// <summary>
        /// Exposed through the abstract provider type, so bindings see the provider and not the
        /// concrete wrapper type.
        /// </summary>
        public AbstractModelProvider<ConcreteInputModel> ConcreteInput
        {
            get { return this.m_concreteInput; }
        }

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A replaced position can change every bound value, so all dependent properties
                // are re-notified.
                case "IModel":
                    firePropertyChangedEvent(nameof(IsCracked_Value));
                    firePropertyChangedEvent(nameof(IsNotCracked_Value));

                    firePropertyChangedEvent(nameof(EdgeReinforcementType));

                    firePropertyChangedEvent(nameof(ETA_Visibility));

                    firePropertyChangedEvent(nameof(IsEdgeReinforcementType_Visibility));
                    firePropertyChangedEvent(nameof(IsReinforcedConcrete_Visibility));
                    firePropertyChangedEvent(nameof(IsReinforcedConcrete));
                    firePropertyChangedEvent(nameof(ConcreteUnit_Value));
                    break;

                case "Common.DesignCode":
                    // The visibility notifications depend on DesignCodeService being present,
                    // while the unit label is re-notified in every case.
                    if (this.DesignCodeService != null)
                    {
                        firePropertyChangedEvent(nameof(ETA_Visibility));
                        firePropertyChangedEvent(nameof(IsEdgeReinforcementType_Visibility));

                        firePropertyChangedEvent(nameof(IsReinforcedConcrete_Visibility));
                        firePropertyChangedEvent(nameof(IsReinforcedConcrete));
                    }
                    firePropertyChangedEvent(nameof(ConcreteUnit_Value));
                    break;

                case "Material.CrackedConcrete":
                    firePropertyChangedEvent(nameof(IsCracked_Value));
                    firePropertyChangedEvent(nameof(IsNotCracked_Value));
                    break;

                case "Material.IsReinforcedConcrete":
                    firePropertyChangedEvent(nameof(IsReinforcedConcrete));
                    break;

                // Both property paths refresh the same binding.
                case "Material.EdgeReinforcementType":
                case "Material.EdgeReinforcement":
                    firePropertyChangedEvent(nameof(EdgeReinforcementType));
                    break;
                case "Common.Loading":
                    // Static loading forces cracked concrete: setting IsCracked_Value to true
                    // writes ECrackedConcreteType.Cracked into the position.
                    if(Position.Common.Loading.Loading == ELoading.Static)
                    {
                        IsCracked_Value = true;
                    }
                    break;
            }
        }
        /// <summary>
        /// Attaches only when a controller exists; OnUnLoaded has no matching detach.
        /// </summary>
        protected internal override void OnLoaded()
        {
            if (ViewController != null)
                ((IController)ViewController).Attach(this);
        }
        protected internal override void OnUnLoaded()
        {
        }

        /// <summary>
        /// The concrete model's language text is refreshed before the base culture handling.
        /// </summary>
        protected internal override void OnCultureChanged()
        {
            this.m_concreteInput.Model.RefreshLanguage();
            base.OnCultureChanged();
        }
    }
}
