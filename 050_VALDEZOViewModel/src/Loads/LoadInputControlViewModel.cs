/*
 * Backs the loads input panel. It maps pairs of mutually exclusive choices onto Position.Loads:
 * design or characteristic load, simple or complex input, and smooth or stiff rotation. It maps
 * the stand-off fixing inputs (flag, lever arm, degree of restraint) onto Position.Bolt, and keeps
 * one LoadListControlViewModel per point-load collection. Model changes arrive as dotted property
 * paths in OnPropertyChanged(sender, e) and become change notifications, list rebuilds and the
 * zeroing of load components whose columns are hidden. Dependency-property changes flow the other
 * way through the OnPropertyChanged(DependencyPropertyChangedEventArgs) override into the bolt
 * model. The measurement service supplies the bolt linear unit in which the lever arm is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using FentaVan.Windows.ViewModels;
using SellaVia.Measurement;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using VALDEZO.Windows.Commands;
using VALDEZO.ViewModel.Input;
using VALDEZO.ViewModel.Resources;
using SellaVia.Common;

namespace VALDEZO.ViewModel.Loads
{
    /// <summary>
    /// Acts as a measurement-service listener so that a change of the bolt length unit reaches
    /// OnMeasurementUnitChanged and the lever arm text can be reformatted.
    /// </summary>
    public sealed class LoadInputControlViewModel : ViewControllerAttachedViewModel, IView, IMeasurementServiceListener
    {
        #region member

        /// <summary>
        /// Read-only unit for bolt lengths. It is set from the measurement service in
        /// OnServiceChanged and OnMeasurementUnitChanged. Its change branch in OnPropertyChanged
        /// pushes the unit and number format into StandOffFixing.LeverArm.
        /// </summary>
        private static readonly DependencyPropertyKey BoltLinearUnitKey =
                       DependencyProperty.RegisterReadOnly("BoltLinearUnit", typeof(MeasurementUnit<Linear>),
                                                            typeof(LoadInputControlViewModel),
                                                            new PropertyMetadata(null,
                                                                AHTAObject.OnPropertyChanged));
        public static readonly DependencyProperty BoltLinearUnitProperty = BoltLinearUnitKey.DependencyProperty;
        /// <summary>
        /// The metadata callback leads to the OnServiceChanged override below, which detaches this
        /// listener from the old service and attaches it to the new one.
        /// </summary>
        private static readonly DependencyPropertyKey MeasurementServiceKey =
                                     DependencyProperty.RegisterReadOnly("MeasurementService", typeof(IMeasurementService),
                                                                          typeof(LoadInputControlViewModel),
                                                                          new PropertyMetadata(null,
                                                                              ViewModelBase.OnServiceChanged));
        public static readonly DependencyProperty MeasurementServiceProperty = MeasurementServiceKey.DependencyProperty;

        private static readonly DependencyPropertyKey IsStrengthClassVisibleKey =
                       DependencyProperty.RegisterReadOnly("IsStrengthClassVisible", typeof(bool),
                                                            typeof(LoadInputControlViewModel),
                                                            new PropertyMetadata(true, AHTAObject.OnPropertyChanged));
        public static readonly DependencyProperty IsStrengthClassVisibleProperty = IsStrengthClassVisibleKey.DependencyProperty;

        #region proeprty keys
        static readonly DependencyProperty BoltListProperty =
                   DependencyProperty.Register("BoltList", typeof(IEnumerable<IBolt>),
                                               typeof(LoadInputControlViewModel), new PropertyMetadata(null, AHTAObject.OnPropertyChanged));

        /// <summary>
        /// Mirrors Position.Bolt.IsStandOffFixing. A change is written back to the model in
        /// OnPropertyChanged, and a true value also forces smooth rotation there.
        /// </summary>
        public static readonly DependencyProperty IsStandOffFixingValueProperty =
            AHTAObject.Register<bool, LoadInputControlViewModel>("IsStandOffFixing_Value", false, AHTAObject.OnPropertyChanged);

        /// <summary>
        /// Lever arm as text in BoltLinearUnit, formatted with up to three decimals.
        /// OnPropertyChanged parses a new text and writes it to the model only when it parses and
        /// differs from the model value as shown.
        /// </summary>
        public static readonly DependencyProperty LeverArmValueProperty =
            AHTAObject.Register<string, LoadInputControlViewModel>("LeverArm_Value", string.Empty, AHTAObject.OnPropertyChanged);

        /// <summary>
        /// Minimum and maximum bound the degree of restraint. OnPropertyChanged clamps every new
        /// value into [Minimum, Maximum], so with the defaults 1 and 2 an input of 2.7 is stored as
        /// 2.0 and 0.4 as 1.0.
        /// </summary>
        public static readonly DependencyProperty DegreeOfRestraintMinimumProperty =
                    AHTAObject.Register<double, LoadInputControlViewModel>("DegreeOfRestraint_Minimum", 1, AHTAObject.OnPropertyChanged);

        public static readonly DependencyProperty DegreeOfRestraintValueProperty =
            AHTAObject.Register<double, LoadInputControlViewModel>("DegreeOfRestraint_Value", 1, AHTAObject.OnPropertyChanged);

        public static readonly DependencyProperty DegreeOfRestraintMaximumProperty =
                    AHTAObject.Register<double, LoadInputControlViewModel>("DegreeOfRestraint_Maximum", 2, AHTAObject.OnPropertyChanged);

        /// <summary>
        /// The default text is formatted once, when the type is initialised, in the culture current
        /// at that moment, e.g. "1.0" or "1,0".
        /// </summary>
        public static readonly DependencyProperty DegreeOfRestraintTextProperty =
                              AHTAObject.Register<string, LoadInputControlViewModel>("DegreeOfRestraint_Text", 1.0.ToString("0.0"), AHTAObject.OnPropertyChanged);

        /// <summary>
        /// Filled by createLoadListList. The first entry wraps Position.Loads.Pointloads, and a
        /// second wraps PointloadsRailPair while a rail pair is used.
        /// </summary>
        private ObservableCollection<LoadListControlViewModel> m_loadListCollection = null;
        /// <summary>
        /// Created in the constructor only outside design mode, so it stays null in the designer.
        /// </summary>
        private readonly PartialSafetyFactorControlViewModel m_partialSafetyFactor = null;

        /// <summary>
        /// Cached event arguments, so the IsVisible and StandOffFixing setters do not build a new
        /// PropertyChangedEventArgs on each change.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_isVisibleArgs =
                        EventExtensions.CreatePropertyChangedArgs<LoadInputControlViewModel>(o => o.IsVisible);
        private static readonly PropertyChangedEventArgs m_standOffFixingArgs =
                       EventExtensions.CreatePropertyChangedArgs<LoadInputControlViewModel>(o => o.StandOffFixing);


        #endregion proeprty keys

        private bool m_isVisible = true;
        /// <summary>
        /// When set to false, this flag and the design-load flag below each force the load type to
        /// design in their setters.
        /// </summary>
        bool m_characteristicLoadIsVisible = true;
        bool m_DesignLoadIsVisible = true;
        /// <summary>
        /// Built before the design-mode check, so AdditionalLoadProofs also resolves in the
        /// designer.
        /// </summary>
        private readonly IServiceProvider m_additionalLoadProofContext = null;
        /// <summary>
        /// Null in design mode. Outside it, its IsSeismic changes are forwarded to the model by
        /// OnSeismicChanged.
        /// </summary>
        private readonly SeismicIccViewModel m_seismic = null;
        private bool m_isDisposed = false;
        private StandOffFixingViewModel m_standOffFixing = null;

        /// <summary>
        /// Started in the constructor. It calls OnCultureChanged so that localized texts and the
        /// load lists are refreshed.
        /// </summary>
        private readonly IBackgroundController m_cultureChangeController = null;
        #endregion member


        #region ctor



        /// <summary>
        /// The order matters. StandOffFixing and the additional-load-proof context are created
        /// first because they are needed even in design mode. The early return then leaves the
        /// measurement service, load lists, partial safety factor, culture controller and seismic
        /// view model unset in the designer.
        /// </summary>
        public LoadInputControlViewModel()
        {
            StandOffFixing = new StandOffFixingViewModel();

            var factory = new AdditionalLoadProofFactory();
            var parameter = factory.CreateContextParameter(ViewController);
            m_additionalLoadProofContext = factory.CreateAdditionalLoadProofContext(parameter);
            m_additionalLoadProofContext
                    .GetService<DescribableContentViewModel>()
                    .Description = LoadResource.AdditionLoadProof;
            if (IsDesignMode)
                return;

            // Setting the property also runs OnServiceChanged, which attaches this listener and
            // copies the bolt linear unit.
            MeasurementService = getService<IMeasurementService>();
            if (MeasurementService != null)
                MeasurementService.attach(this);

            // If no Position is available yet, createLoadListList still assigns an empty
            // collection, so later loops over LoadList_List find a non-null list.
            if (LoadList_List == null)
                createLoadListList();

            m_partialSafetyFactor = new PartialSafetyFactorControlViewModel();

            m_cultureChangeController = new CultureChangeController(OnCultureChanged);
            m_cultureChangeController.Start();

            m_seismic = new SeismicIccViewModel();
            // Subscribes so that toggling the seismic option writes straight into the ICC
            // design-code options.
            m_seismic.PropertyChanged += OnSeismicChanged;
        }

        #endregion ctor



        #region properties
        /// <summary>
        /// The ICC design code has its own header text, and every other code shares the general
        /// one.
        /// </summary>
        public String Load_Header
        {
            get
            {
                if (Position.Common.DesignCode != EDesignCode.ICC)
                    return LoadResource.LoadsHeader;
                else
                    return LoadResource.LoadsHeaderIcc;
            }
        }

        public bool IsVisible
        {
            get { return m_isVisible; }
            set
            {
                if (!Equals(m_isVisible, value))
                {
                    m_isVisible = value;
                    firePropertyChangedEvent(m_isVisibleArgs);
                }
            }
        }

        /// <summary>
        /// True for the EOTA and ICC design codes. In those codes simple load input is reported as
        /// unselected and its setter is ignored.
        /// </summary>
        public Boolean ETA_Visibility
        {
            get
            {
                return Position.Common.DesignCode == Contracts.EDesignCode.EOTA ||
                       Position.Common.DesignCode == Contracts.EDesignCode.ICC ||
                       Position.Common.DesignCode == Contracts.EDesignCode.ICC ||
                       Position.Common.DesignCode == Contracts.EDesignCode.ICC ||
                       Position.Common.DesignCode == Contracts.EDesignCode.ICC ||
                       Position.Common.DesignCode == Contracts.EDesignCode.ICC;
            }
        }
        public string IsSmoothRotation_Description
        {
            get
            {
                return LoadResource.Case1RotationSoft;
            }
        }

        /// <summary>
        /// Works like a radio button: only a true value writes, and an unchecking false is ignored
        /// because the partner button's true value sets the flag. Checking stiff rotation therefore
        /// stores IsSmoothRotation = false.
        /// </summary>
        public bool IsSmoothRotation_Value
        {
            get
            {
                return Position.Loads.IsSmoothRotation;
            }
            set
            {
                if (value)
                {
                    Position.Loads.IsSmoothRotation = value;
                }
            }
        }

        public string IsStiffRotation_Description
        {
            get
            {
                return LoadResource.Case2RotationStiff;
            }
        }
        /// <summary>
        /// The inverse of IsSmoothRotation_Value over the same model flag. The setter writes only
        /// when checked.
        /// </summary>
        public bool IsStiffRotation_Value
        {
            get
            {
                return !Position.Loads.IsSmoothRotation;
            }
            set
            {
                if (value)
                {
                    Position.Loads.IsSmoothRotation = !value;
                }
            }
        }
        /// <summary>
        /// Stiff rotation is disabled under stand-off fixing, because stand-off fixing forces
        /// smooth rotation both in OnPropertyChanged and in the "Bolt.IsStandOffFixing" case.
        /// </summary>
        public bool IsStiffRotation_Enabled
        {
            get
            {
                return !Position.Bolt.IsStandOffFixing;
            }
        }

        public string DesignLoad_Description
        {
            get { return LoadResource.DesignLoad; }
        }
        /// <summary>
        /// Design load cannot be chosen when IsMBControled is set, under fatigue loading, or with
        /// any fire resistance. Fire resistance also forces the characteristic load in the
        /// "FireProtection.FireResistance" case.
        /// </summary>
        public bool DesignLoad_Enabled
        {
            get { return !IsMBControled && Position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FatigueLoading && Position.FireProtection.FireResistance == EFireResistance.None; }
        }
        /// <summary>
        /// The getter tolerates a null Position, but the setter does not check it.
        /// </summary>
        public bool DesignLoad_Value
        {
            get
            {
                return Position != null && Position.Loads.LoadType == ELoadType.design;
            }
            set
            {
                if (value)
                {
                    Position.Loads.LoadType = ELoadType.design;
                }

            }
        }

        /// <summary>
        /// Hiding the design-load option selects the design load type. Setting
        /// CharacteristicLoad_Value to false has no effect, because that setter acts only on true.
        /// setDesignLoadIsVisible hides this option for the ICC design code.
        /// </summary>
        public bool DesignLoadIsVisible
        {
            get { return m_DesignLoadIsVisible; }
            set
            {
                if (!Equals(m_DesignLoadIsVisible, value))
                {
                    m_DesignLoadIsVisible = value;
                    if (value == false)
                    {
                        CharacteristicLoad_Value = false;
                        DesignLoad_Value = true;
                    }
                    firePropertyChangedEvent("DesignLoadIsVisible");
                }
            }
        }
        public String CharacteristicLoad_Description
        {
            get { return LoadResource.Characteristicload; }
        }

        public bool CharacteristicLoad_Value
        {
            get
            {
                return Position != null && Position.Loads.LoadType == ELoadType.characteristic;
            }
            set
            {
                if (value == true)
                {
                    Position.Loads.LoadType = ELoadType.characteristic;
                }
            }
        }

        /// <summary>
        /// Mirrors DesignLoadIsVisible: hiding it also selects the design load type, and
        /// setCharacteristicLoadVisible hides it for ICC.
        /// </summary>
        public bool CharacteristicLoadIsVisible
        {
            get { return m_characteristicLoadIsVisible; }
            set
            {
                if (!Equals(m_characteristicLoadIsVisible, value))
                {
                    m_characteristicLoadIsVisible = value;
                    if (value == false)
                    {
                        CharacteristicLoad_Value = false;
                        DesignLoad_Value = true;
                    }
                    firePropertyChangedEvent("CharacteristicLoadIsVisible");
                }
            }
        }

        /// <summary>
        /// Resolved from the additional-load-proof context on each read rather than cached.
        /// </summary>
        public DescribableContentViewModel AdditionalLoadProofs
        {
            get { return m_additionalLoadProofContext.GetService<DescribableContentViewModel>(); }
        }

        /// <summary>
        /// Compares by reference, so assigning a newly built collection always raises the change,
        /// even when its contents match.
        /// </summary>
        public ObservableCollection<LoadListControlViewModel> LoadList_List
        {
            get { return m_loadListCollection; }
            set
            {
                if (value != LoadList_List)
                {
                    m_loadListCollection = value;
                    firePropertyChangedEvent("LoadList_List");
                }
            }
        }

        public String SimpleLoadInput_Description
        {
            get { return LoadResource.SimpleLoadInput; }
        }
        /// <summary>
        /// Under EOTA or ICC this reads false and the setter does nothing, which leaves complex
        /// input as the only choice there.
        /// </summary>
        public Boolean IsSimpleLoadInput_Value
        {
            get
            {
                return !ETA_Visibility && Position.Loads.LoadInputType == ELoadInputType.Simple;
            }
            set
            {
                if (value && !ETA_Visibility)
                {
                    Position.Loads.LoadInputType = ELoadInputType.Simple;
                }
            }
        }

        public String ComplexLoadInput_Description
        {
            get { return LoadResource.ComplexLoadInput; }
        }

        public Boolean IsComplexLoadInput_Value
        {
            get
            {
                return Position.Loads.LoadInputType == ELoadInputType.Complex;
            }
            set
            {
                if (value)
                {
                    Position.Loads.LoadInputType = ELoadInputType.Complex;
                }
            }
        }

        public SeismicIccViewModel Seismic
        {
            get { return m_seismic; }
        }

        public PartialSafetyFactorControlViewModel PartialSafetyFactor
        {
            get { return m_partialSafetyFactor; }
        }

        public MeasurementUnit<Linear> BoltLinearUnit
        {
            get { return AHTAObject.GetValue<MeasurementUnit<Linear>>(this, BoltLinearUnitProperty); }
            private set { AHTAObject.SetValue<MeasurementUnit<Linear>>(this, BoltLinearUnitKey, value); }
        }

        /// <summary>
        /// Recreated only through this setter. OnLoaded and the "IModel" case hand it the current
        /// Position.
        /// </summary>
        public StandOffFixingViewModel StandOffFixing
        {
            get { return m_standOffFixing; }
            set
            {
                if (m_standOffFixing != value)
                {
                    m_standOffFixing = value;
                    firePropertyChangedEvent(m_standOffFixingArgs);
                }
            }
        }
        public string IsStandOffFixing_Description
        {
            get
            {
                return BoltResource.ShearloadWithLevelArm;
            }
        }
        /// <summary>
        /// Wrappers over dependency properties. Their effects on the model are applied in the
        /// OnPropertyChanged override, not in these setters.
        /// </summary>
        public bool IsStandOffFixing_Value
        {
            get
            {
                return AHTAObject.GetValue<bool>(this, IsStandOffFixingValueProperty);
            }
            set
            {
                AHTAObject.SetValue<bool>(this, IsStandOffFixingValueProperty, value);
            }
        }

        public string LeverArm_Description
        {
            get
            {
                return BoltResource.LeverArm;
            }
        }
        public string LeverArm_Value
        {
            get
            {
                return AHTAObject.GetValue<string>(this, LeverArmValueProperty);
            }
            set
            {
                AHTAObject.SetValue<string>(this, LeverArmValueProperty, value);
            }
        }
        public string DegreeOfRestraint_Description
        {
            get
            {
                return BoltResource.DegreeOfRestraint;
            }
        }

        public double DegreeOfRestraint_Minimum
        {
            get
            {
                return AHTAObject.GetValue<double>(this, DegreeOfRestraintMinimumProperty);
            }
            set
            {
                AHTAObject.SetValue<double>(this, DegreeOfRestraintMinimumProperty, value);
            }
        }
        public double DegreeOfRestraint_Value
        {
            get
            {
                return AHTAObject.GetValue<double>(this, DegreeOfRestraintValueProperty);
            }
            set
            {
                AHTAObject.SetValue<double>(this, DegreeOfRestraintValueProperty, value);
            }
        }
        public double DegreeOfRestraint_Maximum
        {
            get
            {
                return AHTAObject.GetValue<double>(this, DegreeOfRestraintMaximumProperty);
            }
            set
            {
                AHTAObject.SetValue<double>(this, DegreeOfRestraintMaximumProperty, value);
            }
        }

        public String DegreeOfRestraint_MinimumText
        {
            get { return BoltResource.None; }
        }

        /// <summary>
        /// Rewritten after each clamped degree-of-restraint change, in one-decimal format.
        /// </summary>
        public String DegreeOfRestraint_Text
        {
            get
            {
                return AHTAObject.GetValue<string>(this, DegreeOfRestraintTextProperty);
            }
            set
            {
                AHTAObject.SetValue<string>(this, DegreeOfRestraintTextProperty, value);
            }
        }

        public String DegreeOfRestraint_MaximumText
        {
            get { return BoltResource.Full; }
        }

        /// <summary>
        /// The setter is protected and writes through the read-only key. Each assignment runs
        /// OnServiceChanged.
        /// </summary>
        public override IMeasurementService MeasurementService
        {
            get { return AHTAObject.GetValue<IMeasurementService>(this, MeasurementServiceProperty); }
            protected set { AHTAObject.SetValue<IMeasurementService>(this, MeasurementServiceKey, value); }
        }
        #endregion properties



        #region methodes
        /// <summary>
        /// Called by the measurement service this view model is attached to. Only a bolt-unit
        /// change does real work here; the main-unit names are just re-raised as the matching
        /// *_Value notifications.
        /// </summary>
        public void OnMeasurementUnitChanged(Object sender, String propertyName, MeasurementUnit unit)
        {
            switch (propertyName)
            {
                case "MainLinearUnit":
                    firePropertyChangedEvent("MainLinearUnit_Value");
                    break;

                case "MainPointloadUnit":
                    firePropertyChangedEvent("MainPointloadUnit_Value");
                    break;

                case "BoltLinearUnit":
                    // The unit must be updated before the lever arm is formatted on the next
                    // lines. For example, a model value of 12.3456 is shown as "12.346" with
                    // "0.###".
                    BoltLinearUnit = MeasurementService.BoltLinearUnit;
                    firePropertyChangedEvent("IsClampingLength_Value");
                    firePropertyChangedEvent("ClampingLength_Value");
                    // The new text equals the model value as shown, so the OnPropertyChanged
                    // branch does not write it back to the model.
                    LeverArm_Value = Position.Bolt.LeverArm[BoltLinearUnit].ToString("0.###");
                    break;
            }
        }
        /// <summary>
        /// Pulls the bolt and seismic state from Position into this view model when the view loads.
        /// StandOffFixing gets the Position first so that its own bindings see the current model.
        /// </summary>
        protected internal override void OnLoaded()
        {
            if (Position != null)
            {
                StandOffFixing.Position = Position;
                IsStandOffFixing_Value = Position.Bolt.IsStandOffFixing;
                LeverArm_Value = Position.Bolt.LeverArm[BoltLinearUnit].ToString("0.###");
                DegreeOfRestraint_Value = Position.Bolt.DegreeOfRestraint;
                Seismic.IsVisible = Position.Common.DesignCode == EDesignCode.ICC;
            }
        }
        protected internal override void OnUnLoaded()
        {
        }

        /// <summary>
        /// The m_isDisposed guard runs the cleanup once, but base.Dispose is called on every call.
        /// Clearing MeasurementService also runs OnServiceChanged with the old service as OldValue.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    if (MeasurementService != null)
                        MeasurementService.detach(this);
                    MeasurementService = null;
                    if (LoadList_List != null)
                        foreach (var item in LoadList_List)
                            item.Dispose();
                }
                m_isDisposed = true;
            }
            base.Dispose(disposing);
        }

        protected override void fireUpdateEvent()
        {
            // An empty property name tells bindings that all properties may have changed.
            firePropertyChangedEvent(String.Empty);
        }

        /// <summary>
        /// The lists are rebuilt first, so the per-item OnCultureChanged loop below reaches the new
        /// items. The stand-off fixing texts are pushed into its sub-view models because they are
        /// assigned rather than read from resources.
        /// </summary>
        protected internal override void OnCultureChanged()
        {

            createLoadListList();
            StandOffFixing.IsStandOffFixing.Content = BoltResource.ShearloadWithLevelArm;
            StandOffFixing.LeverArm.Header.Description = BoltResource.LeverArm;
            StandOffFixing.DegreeOfRestraint.Header.Description = BoltResource.DegreeOfRestraint;
            StandOffFixing.DegreeOfRestraint.Content.MinimumText = BoltResource.None;
            StandOffFixing.DegreeOfRestraint.Content.MaximumText = BoltResource.Full;


            PartialSafetyFactor.OnCultureChanged();
            AdditionalLoadProofs.Description = LoadResource.AdditionLoadProof;
            foreach (var item in LoadList_List)
                item.OnCultureChanged();
            base.OnCultureChanged();
        }



        /// <summary>
        /// Handles changes of this class's own dependency properties and writes them into
        /// Position.Bolt. The base handler runs last, after the model is updated.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == IsStandOffFixingValueProperty)
            {
                // Turning stand-off fixing on also forces smooth rotation. Turning it off leaves
                // the rotation choice as it was.
                var value = (bool)args.NewValue;
                Position.Bolt.IsStandOffFixing = value;
                if (value)
                    Position.Loads.IsSmoothRotation = value;
            }
            else if (args.Property == LeverArmValueProperty)
            {
                var value = 0.0;
                // Input that does not parse in the current bolt unit leaves the model lever arm
                // unchanged; the text box keeps what was typed until the model reports a change.
                // Text equal to the model value as shown is not written back, so the three-decimal
                // display does not round the model.
                if (MeasurementConverter.TryParse((string)args.NewValue, BoltLinearUnit, out value) &&
                    (string)args.NewValue != Position.Bolt.LeverArm[BoltLinearUnit].ToString("0.###"))
                {
                    Position.Bolt.LeverArm[BoltLinearUnit] = value;
                }
            }
            else if (args.Property == DegreeOfRestraintValueProperty)
            {
                // Clamps into [Minimum, Maximum] before storing. With the defaults, 2.7 becomes
                // 2.0, and the text shows "2.0".
                var value = Math.Max((double)args.NewValue, DegreeOfRestraint_Minimum);
                value = Math.Min(value, DegreeOfRestraint_Maximum);
                Position.Bolt.DegreeOfRestraint = value;
                DegreeOfRestraint_Text = value.ToString("0.0");
            }
            else if (args.Property == BoltLinearUnitProperty)
            {
                // Keeps the stand-off lever arm control in the same unit and number format as
                // LeverArm_Value.
                var unit = (MeasurementUnit<Linear>)args.NewValue;
                StandOffFixing.LeverArm.Unit = unit;
                StandOffFixing.LeverArm.Header.Unit = unit;
                StandOffFixing.LeverArm.Content.NumberFormat = MeasurementService.Format(unit);
            }
            base.OnPropertyChanged(args);
        }

        /// <summary>
        /// Swaps the listener registration when the measurement service changes. Copying the bolt
        /// unit triggers the BoltLinearUnitProperty branch of OnPropertyChanged.
        /// </summary>
        protected override void OnServiceChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == MeasurementServiceProperty)
            {
                if (args.OldValue != null)
                    ((IMeasurementService)args.OldValue).detach(this);
                if (args.NewValue != null)
                {
                    var service = (IMeasurementService)args.NewValue;
                    service.attach(this);
                    BoltLinearUnit = service.BoltLinearUnit;
                }
            }
        }
        /// <summary>
        /// Reacts to model changes reported as dotted property paths. Unknown names are ignored.
        /// </summary>
        protected override void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            String propertyName = e.PropertyName;
            switch (propertyName)
            {
                // The whole model was replaced. The lists are rebuilt before any step that loops
                // over LoadList_List, and all bound properties are re-raised.
                case "IModel":
                    createLoadListList();
                    firePropertyChangedEvent("ETA_Visibility");
                    firePropertyChangedEvent("DesignLoad_Enabled");
                    firePropertyChangedEvent("DesignLoad_Value");
                    firePropertyChangedEvent("CharacteristicLoad_Value");
                    // Under EOTA or ICC, simple input reads false, so complex input is written.
                    // Otherwise it writes complex only when simple is not selected, because a
                    // false value is ignored.
                    IsComplexLoadInput_Value = !IsSimpleLoadInput_Value;
                    firePropertyChangedEvent("IsSimpleLoadInput_Value");
                    firePropertyChangedEvent("IsComplexLoadInput_Value");
                    firePropertyChangedEvent("IsSmoothRotation_Value");
                    firePropertyChangedEvent("IsStiffRotation_Value");
                    firePropertyChangedEvent("IsStiffRotation_Enabled");
                    firePropertyChangedEvent("Load_Header");

                    // Pushing the model values into the dependency properties writes them back to
                    // the model through OnPropertyChanged. That write is the same value, except
                    // the degree of restraint, which gets clamped; the lever arm is not written.
                    IsStandOffFixing_Value = Position.Bolt.IsStandOffFixing;
                    double value = Position.Bolt.LeverArm[BoltLinearUnit];
                    LeverArm_Value = value.ToString("0.###");
                    Seismic.IsSeismic = Position.DesignCodeOptions.Icc.IsSeismicDesign;
                    Seismic.IsVisible = Position.Common.DesignCode == EDesignCode.ICC;
                    DegreeOfRestraint_Value = Position.Bolt.DegreeOfRestraint;
                    // The visibility setters run before UpdateInvisibleLoads, so components in
                    // columns that are now hidden are zeroed.
                    setDeltaNVisibility();
                    setDesignLoadIsVisible();
                    setCharacteristicLoadVisible();
                    UpdateInvisibleLoads();

                    StandOffFixing.Position = Position;
                    break;
                // Stand-off fixing forces smooth rotation and disables the stiff option.
                case "Bolt.IsStandOffFixing":
                    IsStandOffFixing_Value = Position.Bolt.IsStandOffFixing;
                    if (Position.Bolt.IsStandOffFixing)
                    {
                        Position.Loads.IsSmoothRotation = true;
                    }
                    firePropertyChangedEvent("IsStiffRotation_Enabled");
                    break;

                case "Bolt.IsClampingLength":
                    firePropertyChangedEvent("IsClampingLength_Value");
                    break;

                case "Bolt.ClampingLength":
                    firePropertyChangedEvent("ClampingLength_Value");
                    break;
                // Reformats the model length in the current bolt unit. The matching text is not
                // written back.
                case "Bolt.LeverArm.ValueSI":
                    double valueLeverArm = Position.Bolt.LeverArm[BoltLinearUnit];
                    LeverArm_Value = valueLeverArm.ToString("0.###");
                    break;
                case "Bolt.DegreeOfRestraint":
                    DegreeOfRestraint_Value = Position.Bolt.DegreeOfRestraint;
                    break;
                // Under ICC, setDesignLoadIsVisible and setCharacteristicLoadVisible both end up
                // selecting the design load type.
                case "Common.DesignCode":
                    firePropertyChangedEvent("ETA_Visibility");
                    firePropertyChangedEvent("Load_Header");
                    IsComplexLoadInput_Value = !IsSimpleLoadInput_Value;
                    setDeltaNVisibility();
                    foreach (var item in LoadList_List) item.UpdateColumnDescription();
                    setDesignLoadIsVisible();
                    setCharacteristicLoadVisible();
                    Seismic.IsVisible = Position.Common.DesignCode == EDesignCode.ICC;
                    break;

                // Adds or removes the list view model wrapping PointloadsRailPair, matched by
                // reference to ListSource. It then clears the inactive load representation and
                // zeroes hidden components.
                case "Geometry.RailPairUsed":
                    if (Position.Geometry.RailPairUsed)
                    {
                        LoadList_List.Add(createListViewModel(Position.Loads.PointloadsRailPair));

                    }
                    else
                    {
                        for (int i = 0; i < LoadList_List.Count; i++)
                        {
                            if (LoadList_List[i].ListSource == Position.Loads.PointloadsRailPair)
                                LoadList_List.RemoveAt(i);
                        }
                    }

                    ClearLoads();
                    UpdateInvisibleLoads();
                    break;
                // The new load type is pushed into every list before UpdateInvisibleLoads reads
                // their visibility flags.
                case "Loads.LoadType":
                    firePropertyChangedEvent("DesignLoad_Value");
                    firePropertyChangedEvent("CharacteristicLoad_Value");
                    firePropertyChangedEvent("IsSimpleLoadInput_Value");
                    firePropertyChangedEvent("IsComplexLoadInput_Value");
                    foreach (var item in LoadList_List)
                        item.LoadType = Position.Loads.LoadType;
                    UpdateInvisibleLoads();
                    break;
                // Switching the input mode discards the values of the mode no longer in use; see
                // ClearLoads.
                case "Loads.LoadInputType":
                    firePropertyChangedEvent("IsSimpleLoadInput_Value");
                    firePropertyChangedEvent("IsComplexLoadInput_Value");
                    ClearLoads();
                    UpdateInvisibleLoads();
                    break;
                case "Rail.RailProfileType":
                    foreach (var item in LoadList_List)
                        item.RailProfileType = Position.Rail.RailProfileType;
                    break;
                case "Loads.AdditionalLoadProof":
                    firePropertyChangedEvent("DesignLoad_Enabled");
                    setDeltaNVisibility();
                    UpdateInvisibleLoads();
                    break;
                case "Loads.IsSmoothRotation":
                    firePropertyChangedEvent("IsSmoothRotation_Value");
                    firePropertyChangedEvent("IsStiffRotation_Value");
                    break;

                // Any fire resistance other than None selects the characteristic load type,
                // matching the disabled design-load option.
                case "FireProtection.FireResistance":
                    firePropertyChangedEvent("DesignLoad_Enabled");
                    if (Position.FireProtection.FireResistance != EFireResistance.None)
                        CharacteristicLoad_Value = true;
                    break;
                case "DesignCodeOptions.Icc.IsSeismicDesign":
                    Seismic.IsSeismic = Position.DesignCodeOptions.Icc.IsSeismicDesign;
                    break;

                default:
                    break;

            }

        }

        /// <summary>
        /// Clears the load representation that does not match LoadInputType. Simple input empties
        /// both point-load lists. Complex input zeroes every SimpleLoad field, and it empties the
        /// rail-pair list only when no rail pair is used.
        /// </summary>
        private void ClearLoads()
        {
            if (Position.Loads.LoadInputType.Equals(ELoadInputType.Simple))
            {
                Position.Loads.Pointloads.Clear();
                Position.Loads.PointloadsRailPair.Clear();
            }

            else
            {
                // The unit used for indexing does not change the outcome, since zero is zero in
                // any unit.
                Position.Loads.SimpleLoad.Delta_N[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.LoadDistance[Linear.mm] = 0.0;
                Position.Loads.SimpleLoad.Nd[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.Nkg[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.Nkq[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.Nxd[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.Nxkg[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.Nxkq[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.s[Linear.mm] = 0.0;
                Position.Loads.SimpleLoad.Vd[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.Vkg[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.Vkq[Pointload.kN] = 0.0;
                Position.Loads.SimpleLoad.x[Linear.mm] = 0.0;

                if (!Position.Geometry.RailPairUsed)
                    Position.Loads.PointloadsRailPair.Clear();
            }

        }

        /// <summary>
        /// First marks each list with the rail-pair flag. Then, for every load in the point-load
        /// collections, it sets to zero each component whose column the owning list hides. For
        /// example, without fatigue loading DeltaNVisible is false and every Delta_N is set to 0.
        /// </summary>
        private void UpdateInvisibleLoads()
        {
            foreach (var item in LoadList_List)
                item.IsRailPair = Position.Geometry.RailPairUsed;

            LoadListControlViewModel loadlist = null;
            // The owning list is looked up again for each load, and the last list whose ListSource
            // is the Pointloads collection wins.
            foreach (IDesignLoad load in Position.Loads.Pointloads)
            {
                foreach (var item in LoadList_List)
                {
                    if (item.ListSource == Position.Loads.Pointloads)
                        loadlist = item;
                }
                if (loadlist != null)
                {
                    if (load != null)
                    {
                        if (!loadlist.IsDelta_S_Visible)
                            load.s[Linear.mm] = 0.0;
                        if (!loadlist.IsNd_Visible)
                            load.Nd[Pointload.kN] = 0.0;
                        if (!loadlist.IsNxd_Visible)
                            load.Nxd[Pointload.kN] = 0.0;
                        if (!loadlist.IsVd_Visible)
                            load.Vd[Pointload.kN] = 0.0;
                        if (!loadlist.DeltaNVisible)
                            load.Delta_N[Pointload.kN] = 0.0;
                    }
                    // Characteristic components (Nkg, Nkq, Nxkg, Nxkq, Vkg, Vkq) exist only on
                    // ICharacteristicLoad, so they are zeroed only for loads of that type.
                    if (load is ICharacteristicLoad)
                    {
                        if (!loadlist.IsDelta_S_Visible)
                            ((ICharacteristicLoad)load).s[Linear.mm] = 0.0;
                        if (!loadlist.IsNGk_Visible)
                            ((ICharacteristicLoad)load).Nkg[Pointload.kN] = 0.0;
                        if (!loadlist.IsNQk_Visible)
                            ((ICharacteristicLoad)load).Nkq[Pointload.kN] = 0.0;
                        if (!loadlist.IsNxGk_Visible)
                            ((ICharacteristicLoad)load).Nxkg[Pointload.kN] = 0.0;
                        if (!loadlist.IsNxQk_Visible)
                            ((ICharacteristicLoad)load).Nxkq[Pointload.kN] = 0.0;
                        if (!loadlist.IsVGk_Visible)
                            ((ICharacteristicLoad)load).Vkg[Pointload.kN] = 0.0;
                        if (!loadlist.IsVQk_Visible)
                            ((ICharacteristicLoad)load).Vkq[Pointload.kN] = 0.0;
                        if (!loadlist.DeltaNVisible)
                            load.Delta_N[Pointload.kN] = 0.0;
                    }
                }
            }
            // The rail-pair collection is processed only while a rail pair is used, with the same
            // zeroing rules as Pointloads.
            if (Position.Geometry.RailPairUsed)
            {
                foreach (IDesignLoad load in Position.Loads.PointloadsRailPair)
                {
                    foreach (var item in LoadList_List)
                    {
                        if (item.ListSource == Position.Loads.PointloadsRailPair)
                            loadlist = item;
                    }
                    if (load != null)
                    {
                        if (!loadlist.IsDelta_S_Visible)
                            load.s[Linear.mm] = 0.0;
                        if (!loadlist.IsNd_Visible)
                            load.Nd[Pointload.kN] = 0.0;
                        if (!loadlist.IsNxd_Visible)
                            load.Nxd[Pointload.kN] = 0.0;
                        if (!loadlist.IsVd_Visible)
                            load.Vd[Pointload.kN] = 0.0;
                        if (!loadlist.DeltaNVisible)
                            load.Delta_N[Pointload.kN] = 0.0;
                    }
                    if (load is ICharacteristicLoad)
                    {
                        if (!loadlist.IsDelta_S_Visible)
                            ((ICharacteristicLoad)load).s[Linear.mm] = 0.0;
                        if (!loadlist.IsNGk_Visible)
                            ((ICharacteristicLoad)load).Nkg[Pointload.kN] = 0.0;
                        if (!loadlist.IsNQk_Visible)
                            ((ICharacteristicLoad)load).Nkq[Pointload.kN] = 0.0;
                        if (!loadlist.IsNxGk_Visible)
                            ((ICharacteristicLoad)load).Nxkg[Pointload.kN] = 0.0;
                        if (!loadlist.IsNxQk_Visible)
                            ((ICharacteristicLoad)load).Nxkq[Pointload.kN] = 0.0;
                        if (!loadlist.IsVGk_Visible)
                            ((ICharacteristicLoad)load).Vkg[Pointload.kN] = 0.0;
                        if (!loadlist.IsVQk_Visible)
                            ((ICharacteristicLoad)load).Vkq[Pointload.kN] = 0.0;
                        if (!loadlist.DeltaNVisible)
                            load.Delta_N[Pointload.kN] = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// The delta N column is shown only under fatigue loading.
        /// </summary>
        private void setDeltaNVisibility()
        {
            var value = Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading;
            foreach (var item in LoadList_List)
                item.DeltaNVisible = value;
        }

        /// <summary>
        /// False only for the ICC design code. The setter then also selects the design load type.
        /// </summary>
        private void setDesignLoadIsVisible()
        {
            DesignLoadIsVisible = !Equals(Position.Common.DesignCode, EDesignCode.ICC) &&
                                  !Equals(Position.Common.DesignCode, EDesignCode.ICC);
        }
        private void setCharacteristicLoadVisible()
        {
            CharacteristicLoadIsVisible = !Equals(Position.Common.DesignCode, EDesignCode.ICC) &&
                                          !Equals(Position.Common.DesignCode, EDesignCode.ICC);
        }

        /// <summary>
        /// Seeds a new list view model with the current load type, rail profile and delta N
        /// visibility. Later changes arrive through the OnPropertyChanged cases.
        /// </summary>
        private LoadListControlViewModel createListViewModel(INotifyPropertyChangedList<IDesignLoad> source)
        {
            var result = new LoadListControlViewModel(source)
            {
                LoadType = Position.Loads.LoadType,
                RailProfileType = Position.Rail.RailProfileType,
                DeltaNVisible = Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading
            };
            return result;
        }

        /// <summary>
        /// Always assigns a new collection, even an empty one when Position is null. This raises
        /// LoadList_List and discards the previous list view models without disposing them here.
        /// </summary>
        private void createLoadListList()
        {
            var result = new ObservableCollection<LoadListControlViewModel>();
            if (Position != null)
            {
                result.Add(createListViewModel(Position.Loads.Pointloads));
                if (Position.Geometry.RailPairUsed)
                    result.Add(createListViewModel(Position.Loads.PointloadsRailPair));
            }
            LoadList_List = result;
        }

        /// <summary>
        /// Only IsSeismic is forwarded. The model then reports
        /// "DesignCodeOptions.Icc.IsSeismicDesign", which sets Seismic.IsSeismic back to the same
        /// value.
        /// </summary>
        private void OnSeismicChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSeismic")
                Position.DesignCodeOptions.Icc.IsSeismicDesign = m_seismic.IsSeismic;
        }

        #endregion methodes
    }
}
