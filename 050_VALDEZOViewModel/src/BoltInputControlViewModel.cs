/*
 * Keeps a bolt's settings on Position.Bolt (strength class, material, diameter, clamping length,
 * stand-off fixing, lever arm, degree of restraint) in step with three combo-box view models and a
 * set of dependency properties. Data moves both ways. Combo-box selections reach ReceiveWeakEvent
 * through weak PropertyChanged listeners and are written to the model. Dotted model property names
 * arrive in OnPropertyChanged(object, PropertyChangedEventArgs) and are copied back into
 * selections and display values. Edits to the GUI dependency properties are written to the model
 * in OnPropertyChanged(DependencyPropertyChangedEventArgs). The measurement service supplies the
 * bolt length unit, and the bolt provider's list, narrowed by design code and rail profile, feeds
 * the diameter choices.
 */
namespace VALDEZO.ViewModel
{
  using VALDEZO.Contracts;
  using VALDEZO.ViewModel.Bolt;
  using SellaVia.Measurement;
  using System;
  using SellaVia.Common;
  using System.ComponentModel;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Windows;
  using System.Windows.Threading;
  using System.Collections.Generic;
  using System.Windows.Ink;
  using System.Collections.Specialized;
  using VALDEZO.Windows.Commands;

  /// <summary>
  /// Implements IWeakEventListener so that the PropertyChangedEventManager subscriptions made in
  /// the constructor deliver their events through ReceiveWeakEvent.
  /// </summary>
  public class BoltInputControlViewModel : ViewControllerAttachedViewModel, IView, IMeasurementServiceListener, IServiceListener, IWeakEventListener
  {
    /// <summary>
    /// Not-a-number marks the automatic diameter entry, which refreshBoltDiameters puts first in
    /// every diameter list; selectDiameter falls back to that first entry when no listed diameter
    /// matches.
    /// </summary>
    private const double m_auto = double.NaN;


    // flag to detect redundant disposing calls
    private bool m_isDisposed;

    // bolt
    #region BoltLinearUnitProperty
    protected static readonly DependencyPropertyKey BoltLinearUnitKey
      = DependencyProperty.RegisterReadOnly(
          nameof(BoltLinearUnit),
          typeof(MeasurementUnit<Linear>),
          typeof(BoltInputControlViewModel),
          new PropertyMetadata(Linear.mm, new PropertyChangedCallback(OnPropertyChanged)));

    /// <summary>
    /// Starts as millimetres and is replaced by the measurement service's unit in OnServiceChanged
    /// and OnMeasurementUnitChanged; clamping length and lever arm are parsed and formatted in this
    /// unit.
    /// </summary>
    public static readonly DependencyProperty BoltLinearUnitProperty
        = BoltLinearUnitKey.DependencyProperty;
    #endregion

    #region MeasurementServiceProperty / IService
    /// <summary>
    /// Set only through PlusService, whose setter moves the PropertyChanged subscription from the
    /// old instance to the new one.
    /// </summary>
    private IPlusService m_plusService;

    /// <summary>
    /// Uses OnServiceChanged rather than OnPropertyChanged as its callback, so a service change
    /// detaches from the old instance and attaches to the new one.
    /// </summary>
    protected static readonly DependencyPropertyKey MeasurementServiceKey
      = DependencyProperty.RegisterReadOnly(
          "MeasurementService",
          typeof(IMeasurementService),
          typeof(BoltInputControlViewModel),
          new PropertyMetadata(null, new PropertyChangedCallback(OnServiceChanged)));

    public static readonly DependencyProperty MeasurementServiceProperty
        = MeasurementServiceKey.DependencyProperty;
    #endregion

    #region IsStrengthClassVisibleProperty
    protected static readonly DependencyPropertyKey IsStrengthClassVisibleKey
      = DependencyProperty.RegisterReadOnly(
          "IsStrengthClassVisible",
          typeof(bool),
          typeof(BoltInputControlViewModel),
          new PropertyMetadata(true, new PropertyChangedCallback(OnPropertyChanged)));

    public static readonly DependencyProperty IsStrengthClassVisibleProperty
        = IsStrengthClassVisibleKey.DependencyProperty;
    #endregion

    #region BoltDiameterProperty
    /// <summary>
    /// A change to this property reaches OnPropertyChanged(DependencyPropertyChangedEventArgs),
    /// which rebuilds the diameter list and subscribes to the new list if it is an
    /// INotifyCollectionChanged.
    /// </summary>
    protected static readonly DependencyProperty BoltListProperty
        = DependencyProperty.Register(nameof(BoltList), typeof(IEnumerable<IBolt>), typeof(BoltInputControlViewModel), new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));

    /// <summary>
    /// Holds diameters as Linear values read in its Unit, which the constructor sets to
    /// millimetres; selections are written to Position.Bolt.Diameter in that unit.
    /// </summary>
    private BoltDiameterViewModel m_boltDiameters;
    #endregion

    #region IsStandOffFixingProperty
    /// <summary>
    /// The registered name matches the CLR property IsStandOffFixing_Value; a change is written to
    /// Position.Bolt in OnPropertyChanged(DependencyPropertyChangedEventArgs).
    /// </summary>
    public static readonly DependencyProperty IsStandOffFixingValueProperty
      = Register<bool, BoltInputControlViewModel>(
          "IsStandOffFixing_Value",
          false,
          new PropertyChangedCallback(OnPropertyChanged));
    #endregion

    #region LeverArmProperty
    public static readonly DependencyProperty LeverArmValueProperty
      = Register<string, BoltInputControlViewModel>(
          "LeverArm_Value",
          string.Empty,
          new PropertyChangedCallback(OnPropertyChanged));
    #endregion

    #region DegreeOfRestraintProperty
    /// <summary>
    /// Minimum and maximum bound DegreeOfRestraint_Value; the defaults give a range from 1.0 to
    /// 2.0.
    /// </summary>
    public static readonly DependencyProperty DegreeOfRestraintMinimumProperty
      = Register<double, BoltInputControlViewModel>(
          "DegreeOfRestraint_Minimum",
          1.0,
          new PropertyChangedCallback(OnPropertyChanged));

    public static readonly DependencyProperty DegreeOfRestraintValueProperty
      = Register<double, BoltInputControlViewModel>(
          "DegreeOfRestraint_Value",
          1.0,
          new PropertyChangedCallback(OnPropertyChanged));

    public static readonly DependencyProperty DegreeOfRestraintMaximumProperty
      = Register<double, BoltInputControlViewModel>(
          "DegreeOfRestraint_Maximum",
          2.0,
          new PropertyChangedCallback(OnPropertyChanged));

    /// <summary>
    /// Defaults to the value 1.0 formatted with "0.0", so the text matches the default value before
    /// any change has run.
    /// </summary>
    public static readonly DependencyProperty DegreeOfRestraintTextProperty
      = Register<string, BoltInputControlViewModel>(
          "DegreeOfRestraint_Text",
          1.0.ToString("0.0"),
          new PropertyChangedCallback(OnPropertyChanged));
    #endregion

    /// <summary>
    /// Both combo-box view models are built by BoltViewModelFactory in the constructor and stay
    /// null in design mode.
    /// </summary>
    private readonly StrengthClassViewModel m_strengthClasses;
    private readonly MaterialViewModel m_material;

    /// <summary>
    /// Creates the three selection view models and hooks their SelectedItem changes before it
    /// fetches services, so the first bolt list load can already select a diameter.
    /// </summary>
    public BoltInputControlViewModel()
    {
      // In design mode no services or model are touched, and every field stays null.
      if (IsDesignMode)
        return;

      // setup diameter
      m_boltDiameters = new BoltDiameterViewModel()
      {
        Unit = Linear.mm
      };
      // Diameter selection changes go to ReceiveWeakEvent and then to OnDiameterChanged, which
      // writes the diameter to the model.
      PropertyChangedEventManager.AddListener(m_boltDiameters, this, nameof(BoltDiameterViewModel.SelectedItem));

      // setup strength classes
      m_strengthClasses = new BoltViewModelFactory().CreateStrengthClassComboBox();
      PropertyChangedEventManager.AddListener(m_strengthClasses, this, "SelectedItem");

      // setup materials
      EBoltMaterial material = Position.Bolt.Material;
      // The model's material is applied as the selection before the SelectedItem listener is
      // added, so this first selection does not go through OnMaterialChanged.
      m_material = new BoltViewModelFactory().CreateMaterialComboBox();
      m_material.SelectedItem = material;
      // OnFilterBoltMaterial hides materials by design code and rail profile; the view is
      // refreshed whenever either of them changes.
      m_material.View.Filter = this.OnFilterBoltMaterial;
      PropertyChangedEventManager.AddListener(m_material, this, "SelectedItem");

      if (!IsDesignMode)
      {
        // The culture listener is added only when the culture command raises property changes; its
        // events lead to OnCultureChanged.
        if (CommandProvider.cmdCultureChange is NotifyPropertyChanged)
          PropertyChangedEventManager.AddListener((NotifyPropertyChanged)CommandProvider.cmdCultureChange, this, "CurrentUICulture");

        // Setting MeasurementService runs OnServiceChanged, which attaches this listener and
        // copies the service's BoltLinearUnit.
        MeasurementService = getService<IMeasurementService>();
        PlusService = getService<IPlusService>();

        // Removed again in Dispose.
        if (FactoryService != null)
          FactoryService.BoltsChanged += this.OnBoltsChanged;

        // Loads the bolt list now when the factory service has not yet raised BoltsChanged.
        if (BoltList == null && FactoryService != null)
          this.OnBoltsChanged(this, EventArgs.Empty);
      }
    }

    #region Properties

    #region IView
    public string Bolt_Header => Resources.BoltResource.BoltHeader;
    #endregion

    #region BoltLinearUnit
    public MeasurementUnit<Linear> BoltLinearUnit
    {
      get { return GetValue<MeasurementUnit<Linear>>(BoltLinearUnitProperty); }
      private set { SetValue(BoltLinearUnitKey, value); }
    }
    #endregion

    #region StrengthClass
    public string StrengthClass_Description => Resources.BoltResource.Grade;

    public StrengthClassViewModel StrengthClasses
    {
      get { return m_strengthClasses; }
    }
    #endregion

    #region Material
    public string Material_Description => Resources.RailResource.Material;
    public MaterialViewModel Materials
    {
      get { return m_material; }
    }
    #endregion

    #region Diameter
    public string Diameter_Description => Resources.BoltResource.Diameter;

    public BoltDiameterViewModel BoltDiameters
    {
      get { return m_boltDiameters; }
    }
    #endregion

    #region IsClampingLength
    public string ClampingLength_Description => Resources.BoltResource.ClampingLength;

    /// <summary>
    /// Reads and writes the model directly without a dependency property, so views learn of changes
    /// only through the firePropertyChangedEvent calls made on model and unit changes.
    /// </summary>
    public bool IsClampingLength_Value
    {
      get { return Position.Bolt.IsClampingLength; }
      set { Position.Bolt.IsClampingLength = value; }
    }
    #endregion

    #region ClampingLength
    /// <summary>
    /// The getter formats the model value in BoltLinearUnit with the format the measurement service
    /// gives for that unit. Text that does not parse in that unit is ignored, and the model keeps
    /// its old value.
    /// </summary>
    public string ClampingLength_Value
    {
      get
      {
        return Position.Bolt.ClampingLength[BoltLinearUnit].ToString(((IMeasurementFormatProvider)MeasurementService).Format(BoltLinearUnit));
      }
      set
      {
        double clampingLength = 0.0;
        if (MeasurementConverter.TryParse(value, BoltLinearUnit, out clampingLength))
          Position.Bolt.ClampingLength[BoltLinearUnit] = clampingLength;
      }
    }
    #endregion

    #region IsStandOffFixing
    public string IsStandOffFixing_Description => Resources.BoltResource.ShearloadWithLevelArm;

    /// <summary>
    /// Setting this writes the flag to the model through the dependency-property callback; model
    /// changes set it back through OnPropertyChanged.
    /// </summary>
    public bool IsStandOffFixing_Value
    {
      get { return GetValue<bool>(IsStandOffFixingValueProperty); }
      set { SetValue(IsStandOffFixingValueProperty, value); }
    }
    #endregion

    #region LeverArm
    public string LeverArm_Description => Resources.BoltResource.LeverArm;

    /// <summary>
    /// Holds the lever arm as text in BoltLinearUnit with up to three decimals, for example "12.5";
    /// the parsed value is written to the model in the dependency-property callback.
    /// </summary>
    public string LeverArm_Value
    {
      get { return GetValue<string>(LeverArmValueProperty); }
      set { SetValue(LeverArmValueProperty, value); }
    }
    #endregion

    #region DegreeOfRestraint
    public string DegreeOfRestraint_Description => Resources.BoltResource.DegreeOfRestraint;

    public double DegreeOfRestraint_Minimum
    {
      get { return GetValue<double>(DegreeOfRestraintMinimumProperty); }
      set { SetValue(DegreeOfRestraintMinimumProperty, value); }
    }

    /// <summary>
    /// The model receives the value clamped to DegreeOfRestraint_Minimum and
    /// DegreeOfRestraint_Maximum, but this property itself keeps the value as set.
    /// </summary>
    public double DegreeOfRestraint_Value
    {
      get { return GetValue<double>(DegreeOfRestraintValueProperty); }
      set { SetValue(DegreeOfRestraintValueProperty, value); }
    }

    public double DegreeOfRestraint_Maximum
    {
      get { return GetValue<double>(DegreeOfRestraintMaximumProperty); }
      set { SetValue(DegreeOfRestraintMaximumProperty, value); }
    }

    public string DegreeOfRestraint_MinimumText => Resources.BoltResource.None;

    public string DegreeOfRestraint_Text
    {
      get { return GetValue<string>(DegreeOfRestraintTextProperty); }
      set { SetValue(DegreeOfRestraintTextProperty, value); }
    }

    public string DegreeOfRestraint_MaximumText => Resources.BoltResource.Full;

    #endregion

    #region IService
    public override IMeasurementService MeasurementService
    {
      get { return GetValue<IMeasurementService>(MeasurementServiceProperty); }
      protected set { SetValue(MeasurementServiceKey, value); }
    }
    #endregion
    /// <summary>
    /// Setting the same instance again does nothing, so the handler is never subscribed twice; a
    /// new instance is subscribed only after the old one is unsubscribed.
    /// </summary>
    public IPlusService PlusService
    {
      get
      {
        return m_plusService;
      }

      set
      {
        if (m_plusService != value)
        {
          if (m_plusService != null)
            m_plusService.PropertyChanged -= this.OnPlusServiceChanged;

          m_plusService = value;

          if (m_plusService != null)
            m_plusService.PropertyChanged += this.OnPlusServiceChanged;
        }
      }
    }

    protected IEnumerable<IBolt> BoltList
    {
      get { return GetValue<IEnumerable<IBolt>>(BoltListProperty); }
      set { SetValue(BoltListProperty, value); }
    }

    #endregion Properties

    #region Methods

    #region IWeakEventListener

    /// <summary>
    /// Dispatches on the sender's identity and the changed property name. It returns true only for
    /// the four handled cases: diameter, strength class, material and culture.
    /// </summary>
    bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
      {
        PropertyChangedEventArgs pe = (PropertyChangedEventArgs)e;
        if (sender == m_boltDiameters)
        {
          if (pe.PropertyName == nameof(BoltDiameterViewModel.SelectedItem))
          {
            this.OnDiameterChanged(sender, e);
            return true;
          }
        }
        else if (sender == m_strengthClasses)
        {
          if (pe.PropertyName == nameof(StrengthClassViewModel.SelectedItem))
          {
            this.OnStrengthClassChanged(sender, e);
            return true;
          }
        }
        else if (sender == m_material)
        {
          if (pe.PropertyName == nameof(MaterialViewModel.SelectedItem))
          {
            this.OnMaterialChanged(sender, e);
            return true;
          }
        }
        else if (sender == CommandProvider.cmdCultureChange && pe.PropertyName == "CurrentUICulture")
        {
          this.OnCultureChanged();
          return true;
        }
      }

      return false;
    }

    #endregion

    #region PropertyChanged

    /// <summary>
    /// Maps model change names, built as dotted paths such as "Bolt.Diameter", to updates of
    /// selections and display values. "IModel" refreshes everything at once.
    /// </summary>
    protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        // A new model replaces every bolt value shown, and the clamping values are announced
        // because they have no dependency property of their own.
        case "IModel":
          this.StrengthClasses.SelectedItem = Position.Bolt.StrengthClass;
          this.selectDiameter(Position.Bolt.Diameter[this.m_boltDiameters.Unit]);
          this.IsStandOffFixing_Value = Position.Bolt.IsStandOffFixing;
          this.LeverArm_Value = Position.Bolt.LeverArm[BoltLinearUnit].ToString("0.###");
          this.DegreeOfRestraint_Value = Position.Bolt.DegreeOfRestraint;

          // A model material of None is shown as GV, because OnFilterBoltMaterial hides None
          // outside the ICC design code.
          if (Position.Bolt.Material == EBoltMaterial.None)
            this.Materials.SelectedItem = EBoltMaterial.GV;
          else
            this.Materials.SelectedItem = Position.Bolt.Material;

          // Re-runs OnFilterBoltMaterial, because the design code or rail profile of the new model
          // can change which materials are allowed.
          this.m_material.View.Refresh();
          this.firePropertyChangedEvent(nameof(this.IsClampingLength_Value));
          this.firePropertyChangedEvent(nameof(this.ClampingLength_Value));
          break;

        case nameof(Position.Common) + "." + nameof(Position.Common.DesignCode):
          this.m_material.View.Refresh();
          break;

        case nameof(Position.Bolt) + "." + nameof(Position.Bolt.StrengthClass):
          this.StrengthClasses.SelectedItem = Position.Bolt.StrengthClass;
          break;

        case nameof(Position.Bolt) + "." + nameof(Position.Bolt.Diameter):
          this.selectDiameter(Position.Bolt.Diameter[this.m_boltDiameters.Unit]);
          break;

        case nameof(Position.Bolt) + "." + nameof(Position.Bolt.Material):
          this.Materials.SelectedItem = Position.Bolt.Material;
          break;

        case nameof(Position.Bolt) + "." + nameof(Position.Bolt.IsClampingLength):
          this.firePropertyChangedEvent("IsClampingLength_Value");
          break;

        case nameof(Position.Bolt) + "." + nameof(Position.Bolt.ClampingLength):
          this.firePropertyChangedEvent("ClampingLength_Value");
          break;

        case nameof(Position.Bolt) + "." + nameof(Position.Bolt.IsStandOffFixing):
          this.IsStandOffFixing_Value = Position.Bolt.IsStandOffFixing;
          break;

        // The lever arm is reported by its SI value path, so the key needs all three name
        // segments.
        case nameof(Position.Bolt) + "." + nameof(Position.Bolt.LeverArm) + "." + nameof(Position.Bolt.LeverArm.ValueSI):
          this.LeverArm_Value = Position.Bolt.LeverArm[BoltLinearUnit].ToString("0.###");
          break;

        case nameof(Position.Bolt) + "." + nameof(Position.Bolt.DegreeOfRestraint):
          this.DegreeOfRestraint_Value = Position.Bolt.DegreeOfRestraint;
          break;

        // The rail profile decides the fixed ICC toothed diameter list in refreshBoltDiameters and
        // the A2 exclusion in OnFilterBoltMaterial.
        case nameof(Position.Rail) + "." + nameof(Position.Rail.RailProfileType):
          refreshBoltDiameters();

          // material depends directly on railprofile
          this.m_material.View.Refresh();
          break;
      }
    }
    /// <summary>
    /// Reacts only to a change of BoltLinearUnit, and it takes the unit from MeasurementService
    /// rather than from the unit argument. The values shown in that unit are then reformatted.
    /// </summary>
    public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
    {
      if (string.Equals(propertyName, nameof(BoltLinearUnit)))
      {
        this.BoltLinearUnit = MeasurementService.BoltLinearUnit;
        this.firePropertyChangedEvent(nameof(this.IsClampingLength_Value));
        this.firePropertyChangedEvent(nameof(this.ClampingLength_Value));
        this.LeverArm_Value = Position.Bolt.LeverArm[BoltLinearUnit].ToString("0.###");
      }
    }
    #endregion

    #region Events

    /// <summary>
    /// Copies the model's bolt values into the selections and GUI properties when the view loads;
    /// material and clamping length are left as they are.
    /// </summary>
    protected internal override void OnLoaded()
    {
      if (Position != null)
      {
        this.StrengthClasses.SelectedItem = Position.Bolt.StrengthClass;
        this.selectDiameter(Position.Bolt.Diameter[this.m_boltDiameters.Unit]);
        this.IsStandOffFixing_Value = Position.Bolt.IsStandOffFixing;
        this.LeverArm_Value = Position.Bolt.LeverArm[BoltLinearUnit].ToString("0.###");
        this.DegreeOfRestraint_Value = Position.Bolt.DegreeOfRestraint;
      }
    }

    /// <summary>
    /// Writes GUI property changes back to the model. The BoltList branch instead rebuilds the
    /// diameter list.
    /// </summary>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
    {
      if (args.Property == BoltListProperty)
      {
        if (args.NewValue != null)
        {
          refreshBoltDiameters();

          // Later collection changes of the bolt list are handled by the
          // NotifyCollectionChangedEventArgs overload of OnBoltsChanged.
          if (typeof(INotifyCollectionChanged).IsAssignableFrom(args.NewValue.GetType()))
            ((INotifyCollectionChanged)args.NewValue).CollectionChanged += this.OnBoltsChanged;
        }
      }
      // from now these are GUI - Data - Properties
      else if (args.Property == IsStandOffFixingValueProperty)
      {
        bool isStandOffFixing = (bool)args.NewValue;
        // Turning stand-off fixing on also turns on smooth rotation of the loads; turning it off
        // leaves smooth rotation as it is.
        Position.Bolt.IsStandOffFixing = isStandOffFixing;
        if (isStandOffFixing)
          Position.Loads.IsSmoothRotation = isStandOffFixing;
      }
      else if (args.Property == LeverArmValueProperty)
      {
        double leverArm = 0.0;
        // Text that cannot be parsed in the bolt unit leaves the model's lever arm unchanged.
        // Text equal to the model value as shown is not written back, so the three-decimal
        // display does not round the model.
        if (MeasurementConverter.TryParse((string)args.NewValue, BoltLinearUnit, out leverArm) &&
            (string)args.NewValue != Position.Bolt.LeverArm[BoltLinearUnit].ToString("0.###"))
          Position.Bolt.LeverArm[(BoltLinearUnit)] = leverArm;
      }
      else if (args.Property == DegreeOfRestraintValueProperty)
      {
        // Clamped into the minimum–maximum range: with the defaults 1.0 and 2.0, 2.7 becomes 2.0
        // and text "2.0", and 0.4 becomes 1.0.
        double value = Math.Max((double)args.NewValue, this.DegreeOfRestraint_Minimum);
        value = Math.Min(value, this.DegreeOfRestraint_Maximum);

        Position.Bolt.DegreeOfRestraint = value;
        this.DegreeOfRestraint_Text = value.ToString("0.0");
      }

      // The base implementation runs for every property, handled here or not.
      base.OnPropertyChanged(args);         
    }

    protected override void OnServiceChanged(DependencyPropertyChangedEventArgs args)
    {
      if (args.Property == MeasurementServiceProperty)
      {
        // The old service is detached before the new one is attached, so a replaced service no
        // longer calls OnMeasurementUnitChanged.
        if (args.OldValue != null)
          ((IAttachableService<IMeasurementServiceListener>)(IMeasurementService)args.OldValue).detach(this);

        if (args.NewValue != null)
        {
          IMeasurementService service = (IMeasurementService)args.NewValue;
          ((IAttachableService<IMeasurementServiceListener>)service).attach(this);
          BoltLinearUnit = service.BoltLinearUnit;
        }
      }
    }

    /// <summary>
    /// Nothing is released on unload; service and event subscriptions stay until Dispose.
    /// </summary>
    protected internal override void OnUnLoaded()
    {
    }

    /// <summary>
    /// Relabels the strength class and material items in the new UI culture before the base class
    /// handles the change.
    /// </summary>
    protected internal override void OnCultureChanged()
    {
      m_strengthClasses.RefreshLanguage();
      m_material.RefreshLanguage();
      base.OnCultureChanged();
    }
    #endregion

    /// <summary>
    /// Setting MeasurementService to null runs OnServiceChanged, which detaches this listener.
    /// m_isDisposed keeps that cleanup to one run, while base.Dispose is called on every call.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!m_isDisposed)
      {
        if (disposing)
        {
          MeasurementService = null;
          if (FactoryService != null)
            FactoryService.BoltsChanged -= this.OnBoltsChanged;
        }

        m_isDisposed = true;
      }
      base.Dispose(disposing);
    }

    #region other stuff
    /// <summary>
    /// Under ICC, HCR is hidden, and A2 is also hidden for toothed rails; for any other design code
    /// only None is hidden.
    /// </summary>
    private bool OnFilterBoltMaterial(object material)
    {
      ComboBoxItemViewModel<EBoltMaterial> vm = (ComboBoxItemViewModel<EBoltMaterial>)material;
      if (Position.Common.DesignCode == EDesignCode.ICC)
      {
        if (Position.Rail.RailProfileType == ERailProfileType.Toothed)
          return !Equals(vm.Content, EBoltMaterial.A2) && !Equals(vm.Content, EBoltMaterial.HCR);

        return !Equals(vm.Content, EBoltMaterial.HCR);
      }
      return vm.Content != EBoltMaterial.None;
    }

    /// <summary>
    /// Two diameters count as equal when the hash codes of their SI values are equal; a null
    /// diameter hashes to 0.
    /// </summary>
    private class LinearEqualityComparer : IEqualityComparer<Linear>
    {
      public bool Equals(Linear x, Linear y)
      {
        return GetHashCode(x) == GetHashCode(y);
      }

      public int GetHashCode(Linear obj)
      {
        return obj?.ValueSI.GetHashCode() ?? 0;
      }
    }

    private void OnBoltsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      refreshBoltDiameters();
    }
    /// <summary>
    /// Rebuilds the diameter choices. ICC with toothed rails gets a fixed list, and every other
    /// case gets auto plus each distinct diameter from the bolt provider.
    /// </summary>
    private void refreshBoltDiameters()
    {
      IEnumerable<IBolt> boltList = getService<IBoltProvider>().Bolts;
      // The model's diameter is selected before Items is replaced.
      m_boltDiameters.SelectedItem = Linear.Create(Position.Bolt.Diameter[m_boltDiameters.Unit], m_boltDiameters.Unit);

      if (Position.Common.DesignCode == EDesignCode.ICC && Position.Rail.RailProfileType == ERailProfileType.Toothed)
      {
        // Fixed ICC toothed choices: auto, 12, 16 and 20 millimetres, whatever the provider lists.
        m_boltDiameters.Items = new[] { Linear.Create(m_auto), Linear.Create(12, Linear.mm), Linear.Create(16, Linear.mm), Linear.Create(20, Linear.mm) };
        return;
      }
      // Union adds the provider's diameters after the auto entry and drops any duplicates left
      // after the Distinct by SI value.
      m_boltDiameters.Items = new[] { Linear.Create(m_auto) }
                                  .Union(boltList.Select(b => b.Geometry.Diameter).Distinct(new LinearEqualityComparer()));

    }

    /// <summary>
    /// Finds the list item whose value in the list's unit equals value. When none matches, the
    /// first item is selected, which is the auto entry once the list is built; for example a model
    /// diameter of 14 mm missing from the list selects auto.
    /// </summary>
    private void selectDiameter(double value)
    {
      var d = m_boltDiameters.Items.Where(item => Equals(item[m_boltDiameters.Unit], value)).FirstOrDefault();
      if (d == null)
      {
        m_boltDiameters.SelectedItem = m_boltDiameters.Items.FirstOrDefault();
        return;
      }

      m_boltDiameters.SelectedItem = d;
    }

    /// <summary>
    /// Setting BoltList runs the dependency-property callback, which rebuilds the diameter list;
    /// the model's diameter is then selected again in it.
    /// </summary>
    private void OnBoltsChanged(object sender, EventArgs e)
    {
      if (CommandProvider.cmdCultureChange is NotifyPropertyChanged)
        PropertyChangedEventManager.AddListener((NotifyPropertyChanged)CommandProvider.cmdCultureChange, this, "CurrentUICulture");

      BoltList = getService<IBoltProvider>().Bolts;
      if (BoltList != null && Position != null)
      {
        this.selectDiameter(Position.Bolt.Diameter[this.m_boltDiameters.Unit]);
      }
    }

    /// <summary>
    /// Reached through ReceiveWeakEvent when the strength class selection changes; it copies the
    /// selection to the model.
    /// </summary>
    private void OnStrengthClassChanged(object sender, EventArgs e)
    {
      Position.Bolt.StrengthClass = StrengthClasses.SelectedItem;
    }

    private void OnMaterialChanged(object sender, EventArgs e)
    {
      Position.Bolt.Material = Materials.SelectedItem;
    }

    private void OnDiameterChanged(object sender, EventArgs e)
    {
      // The diameter is stored in the diameter list's unit, and BoltDiameters is announced so that
      // bindings re-read it.
      Position.Bolt.Diameter[this.m_boltDiameters.Unit] = this.m_boltDiameters.SelectedItem[this.m_boltDiameters.Unit];
      this.firePropertyChangedEvent(nameof(this.BoltDiameters));
    }

    /// <summary>
    /// Subscribed through the PlusService setter; it takes no action on plus service changes.
    /// </summary>
    private void OnPlusServiceChanged(object sender, PropertyChangedEventArgs e)
    {
    }
    #endregion

    #endregion
  }
}
