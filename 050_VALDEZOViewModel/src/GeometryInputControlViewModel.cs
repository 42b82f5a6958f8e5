/*
 * Connects a geometry input panel to the geometry of the current position. Six lengths (component
 * thickness, c11, c12, e1, e2 and back concrete cover) are held as dependency properties in the
 * main linear unit, while the four edge flags are read and written directly on Position.Geometry.
 * Edits flow through OnPropertyChanged, which rounds each length on a millimetre grid and writes
 * it to the model. Model changes flow back through ModelPropertyChanged, which matches on
 * property-path strings and reloads values or raises notifications. OnLoaded must run first: it
 * builds the formula operands, attaches to the view controller and measurement service and loads
 * the values, and Dispose detaches from both.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using System.Windows;
using VALDEZO.ViewModel.Resources;
using VALDEZO.Windows.Commands;
using System.Windows.Input;
using FentaVan.Formula;


namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Until OnLoaded has attached this instance and loaded the model, the six lengths stay at
    /// their registered default of 0 and the operands stay null.
    /// </summary>
    public class GeometryInputControlViewModel : ViewModelBase, IView, IMeasurementServiceListener
    {
        #region Dependency Properties

        /// <summary>
        /// Each registration names the CLR property that wraps it and gives a default. LinearDigits
        /// starts at 2, the count OnMeasurementUnitChanged gives to units other than mm and cm. The
        /// six lengths start at 0, and changes to them are handled in the OnPropertyChanged
        /// override further down.
        /// </summary>
        public static readonly DependencyProperty LinearDigitsProperty = AHTAObject.Register<int, GeometryInputControlViewModel>(
           "LinearDigits", 2, AHTAObject.OnPropertyChanged);

        // ComponentThickness
        public static readonly DependencyProperty ComponentThicknessProperty = AHTAObject.Register<double, GeometryInputControlViewModel>(
            "ComponentThickness_Value", 0, AHTAObject.OnPropertyChanged);

        // EdgeC11
        public static readonly DependencyProperty EdgeC11Property = AHTAObject.Register<double, GeometryInputControlViewModel>(
            "EdgeC11_Value", 0, AHTAObject.OnPropertyChanged);

        // EdgeC12
        public static readonly DependencyProperty EdgeC12Property = AHTAObject.Register<double, GeometryInputControlViewModel>(
                    "EdgeC12_Value", 0, AHTAObject.OnPropertyChanged);

        // EdgeE1
        public static readonly DependencyProperty EdgeE1Property = AHTAObject.Register<double, GeometryInputControlViewModel>(
                    "EdgeE1_Value", 0, AHTAObject.OnPropertyChanged);

        // EdgeE2
        public static readonly DependencyProperty EdgeE2Property = AHTAObject.Register<double, GeometryInputControlViewModel>(
                    "EdgeE2_Value", 0, AHTAObject.OnPropertyChanged);

        // ConcreteCoverBack
        public static readonly DependencyProperty ConcreteCoverBackProperty = AHTAObject.Register<double, GeometryInputControlViewModel>(
                    "ConcreteCoverBack_Value", 0, AHTAObject.OnPropertyChanged);

        #endregion
        /// <summary>
        /// Formula operands shown beside the edge inputs; they stay null until refreshOperands runs
        /// while a VarNameService is available.
        /// </summary>
        private IOperand m_c11;
        private IOperand m_c12;
        private IOperand m_e1;
        private IOperand m_e2;

        #region Public Methods
        /// <summary>
        /// Only the focus commands are created here; all model-backed values wait for OnLoaded.
        /// </summary>
        public GeometryInputControlViewModel() : base()
        {
            GotFocusCommand = new ActionCommand(executeGotFocus);
            LostFocusCommand = new ActionCommand(executeLostFocus);
        }
        #endregion

        #region Public Properties
       
        public String Geometry_Header
        {
            [DebuggerStepThrough]
            get { return GeometryResource.Geometry; }
        }

        /// <summary>
        /// Wraps the unit symbol in brackets, e.g. "[mm]"; it is re-notified when the main unit
        /// changes.
        /// </summary>
        public string MainLinearUnit_Value
        {
            [DebuggerStepThrough]
            get { return String.Format("[{0}]",MainLinearUnit.Symbol); }
        }

        /// <summary>
        /// Falls back to centimetres when there is no measurement service. Every model length is
        /// read and written through this unit, so the read in ModelPropertyChanged and the write in
        /// OnPropertyChanged use the same unit.
        /// </summary>
        public MeasurementUnit<Linear> MainLinearUnit
        {
            [DebuggerStepThrough]
            get { return MeasurementService != null ? MeasurementService.MainLinearUnit : Linear.cm; }
        }

        /// <summary>
        /// Step passed to roundValue, where it is measured in millimetres; without a measurement
        /// service it is 1, meaning whole millimetres.
        /// </summary>
        public double MainLinearUnitRoundingValue
        {
            [DebuggerStepThrough]
            get { return MeasurementService != null ? MeasurementService.MainLinearUnitRoundingValue :1; }
        }

        /// <summary>
        /// Display digit count: OnMeasurementUnitChanged sets 0 for mm, 1 for cm and 2 for anything
        /// else.
        /// </summary>
        public int LinearDigits
        {
            [DebuggerStepThrough]
            get { return (int)GetValue(LinearDigitsProperty); }
            [DebuggerStepThrough]
            set
            {
               SetValue(LinearDigitsProperty, value);
            }
        }

        public String ComponentThickness_Description
        {
            [DebuggerStepThrough]
            get { return GeometryResource.ComponentThickness; }
        }

        /// <summary>
        /// Setting this runs OnPropertyChanged, which rounds the value and stores it in
        /// Position.Geometry.ComponentThickness; the edge and cover values below take the same
        /// path.
        /// </summary>
        public double ComponentThickness_Value
        {
            get { return (double)GetValue(ComponentThicknessProperty); }
            set { SetValue(ComponentThicknessProperty, value); }
        }

        // Edge Distance
        public String EdgeDistance_Header
        {
            get { return GeometryResource.EdgeDistance; }
        }

        /// <summary>
        /// Picks the AR1 resource under the ICC design code and C11 otherwise; ModelPropertyChanged
        /// re-raises all four edge descriptions when Common.DesignCode changes.
        /// </summary>
        public String EdgeC11_Description
        {
            [DebuggerStepThrough]
            get { return Position.Common.DesignCode == EDesignCode.ICC ? GeometryResource.AR1 : GeometryResource.C11; }
        }

        /// <summary>
        /// The inequality test on an interface type compares references, so assigning a new operand
        /// object always notifies, even if it describes the same formula.
        /// </summary>
        public IOperand C11
        {
            get
            {
                return m_c11;
            }
            set
            {
                if (m_c11 != value)
                {
                    m_c11 = value;
                    firePropertyChangedEvent(nameof(C11));
                }
            }
        }
        /// <summary>
        /// Backed directly by the model flag, so there is no local copy to keep in step. The setter
        /// raises only this property's notification; EdgeC11_IsEnabled is re-raised by
        /// ModelPropertyChanged when the model reports Geometry.EdgeC11.
        /// </summary>
        public bool EdgeC11_IsChecked 
        { 
            [DebuggerStepThrough]
            get
            {
                return Position.Geometry.EdgeC11;
            }
            set
            {
                if (EdgeC11_IsChecked != value)
                {
                    Position.Geometry.EdgeC11 = value;
                    firePropertyChangedEvent(nameof(EdgeC11_IsChecked));
                }
            }
        }
        /// <summary>
        /// Editable only when the flag is set and IsMBControled is false; for example, checked with
        /// IsMBControled true gives false.
        /// </summary>
        public bool EdgeC11_IsEnabled { [DebuggerStepThrough] get { return this.EdgeC11_IsChecked && !this.IsMBControled; } }
        public double EdgeC11_Value
        {
            [DebuggerStepThrough]
            get { return (double)GetValue(EdgeC11Property); }
            [DebuggerStepThrough]
            set { SetValue(EdgeC11Property, value); }
        }

        public String EdgeC12_Description
        {
            [DebuggerStepThrough]
            get { return Position.Common.DesignCode == EDesignCode.ICC ? GeometryResource.AR2 : GeometryResource.C12; }
        }

        public IOperand C12
        {
            get
            {
                return m_c12;
            }
            set
            {
                if (m_c12 != value)
                {
                    m_c12 = value;
                    firePropertyChangedEvent(nameof(C12));
                }
            }
        }

        /// <summary>
        /// Same pattern as EdgeC11_IsChecked, bound to the model's EdgeC12 flag.
        /// </summary>
        public bool EdgeC12_IsChecked
        {
            get
            {
                return Position.Geometry.EdgeC12;
            }
            set
            {
                if (EdgeC12_IsChecked != value)
                {
                    Position.Geometry.EdgeC12 = value;
                    firePropertyChangedEvent(nameof(EdgeC12_IsChecked));
                }
            }
        }
        public bool EdgeC12_IsEnabled { [DebuggerStepThrough] get { return this.EdgeC12_IsChecked && !this.IsMBControled; } }
        public double EdgeC12_Value
        {
            [DebuggerStepThrough]
            get { return (double)GetValue(EdgeC12Property); }
            [DebuggerStepThrough]
            set { SetValue(EdgeC12Property, value); }
        }

        public String EdgeE1_Description
        {
            [DebuggerStepThrough]
            get { return Position.Common.DesignCode == EDesignCode.ICC ? GeometryResource.AE1 : GeometryResource.E1; }
        }

        public IOperand E1
        {
            get
            {
                return m_e1;
            }
            set
            {
                if (m_e1 != value)
                {
                    m_e1 = value;
                    firePropertyChangedEvent(nameof(E1));
                }
            }
        }
        /// <summary>
        /// Same pattern as EdgeC11_IsChecked, bound to the model's EdgeE1 flag.
        /// </summary>
        public bool EdgeE1_IsChecked
        {
            get
            {
                return Position.Geometry.EdgeE1;
            }
            set
            {
                if (EdgeE1_IsChecked != value)
                {
                    Position.Geometry.EdgeE1 = value;
                    firePropertyChangedEvent(nameof(EdgeE1_IsChecked));
                }
            }
        }
        public bool EdgeE1_IsEnabled { [DebuggerStepThrough] get { return this.EdgeE1_IsChecked && !this.IsMBControled; } }
        public double EdgeE1_Value
        {
            [DebuggerStepThrough]
            get { return (double)GetValue(EdgeE1Property); }
            [DebuggerStepThrough]
            set { SetValue(EdgeE1Property, value); }
        }

        public String EdgeE2_Description
        {
            [DebuggerStepThrough]
            get { return Position.Common.DesignCode == EDesignCode.ICC ? GeometryResource.AE2 : GeometryResource.E2; }
        }

        public IOperand E2
        {
            get
            {
                return m_e2;
            }
            set
            {
                if (m_e2 != value)
                {
                    m_e2 = value;
                    firePropertyChangedEvent(nameof(E2));
                }
            }
        }
        /// <summary>
        /// Same pattern as EdgeC11_IsChecked, bound to the model's EdgeE2 flag.
        /// </summary>
        public bool EdgeE2_IsChecked
        {
            get
            {
                return Position.Geometry.EdgeE2;
            }
            set
            {
                if (EdgeE2_IsChecked != value)
                {
                    Position.Geometry.EdgeE2 = value;
                    firePropertyChangedEvent(nameof(EdgeE2_IsChecked));
                }
            }
        }
        public bool EdgeE2_IsEnabled { [DebuggerStepThrough] get { return this.EdgeE2_IsChecked && !this.IsMBControled; } }
        public double EdgeE2_Value
        {
            [DebuggerStepThrough]
            get { return (double)GetValue(EdgeE2Property); }
            [DebuggerStepThrough]
            set { SetValue(EdgeE2Property, value); }
        }

        public string ConcreteCoverBack_Description
        {
            [DebuggerStepThrough]
            get { return GeometryResource.ConcreteCoverBack; }
        }

        public double ConcreteCoverBack_Value
        {
            [DebuggerStepThrough]
            get { return (double)GetValue(ConcreteCoverBackProperty); }
            [DebuggerStepThrough]
            set { SetValue(ConcreteCoverBackProperty, value); }
        }

        /// <summary>
        /// Both commands expect a property name such as EdgeC11_Value as their parameter, which
        /// executeGotFocus and executeLostFocus translate to a model property name.
        /// </summary>
        public System.Windows.Input.ICommand GotFocusCommand { get; protected set; }
        public System.Windows.Input.ICommand LostFocusCommand { get; protected set; }
        #endregion

        #region Public Functions

        /// <summary>
        /// Dispatches on the model's property path; names not listed are ignored. nameof(IModel)
        /// yields just "IModel", which signals that the whole model changed, so every operand,
        /// value and flag notification is refreshed. The other cases refresh only the affected
        /// value or notification.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var name = e.PropertyName;
            switch (name)
            {
                case (nameof(IModel)):
                    // Operands are rebuilt first because the new model may have a different design
                    // code.
                    refreshOperands();
                    // Each assignment that changes a value runs OnPropertyChanged, which writes
                    // the rounded value back to the model. For example, a model c11 of 12.34 cm is
                    // loaded as 12.34, then stored back as 12.3 when the rounding value is 1.
                    ComponentThickness_Value = Position.Geometry.ComponentThickness[MainLinearUnit];
                    EdgeC11_Value = Position.Geometry.c11[MainLinearUnit];
                    EdgeC12_Value = Position.Geometry.c12[MainLinearUnit];
                    EdgeE1_Value = Position.Geometry.e1[MainLinearUnit];
                    EdgeE2_Value = Position.Geometry.e2[MainLinearUnit];
                    ConcreteCoverBack_Value = Position.Geometry.ConcreteCoverBack[MainLinearUnit];

                    firePropertyChangedEvent(nameof(EdgeC11_IsChecked));
                    firePropertyChangedEvent(nameof(EdgeC12_IsChecked));
                    firePropertyChangedEvent(nameof(EdgeE1_IsChecked));
                    firePropertyChangedEvent(nameof(EdgeE2_IsChecked));

                    firePropertyChangedEvent(nameof(EdgeC11_IsEnabled));
                    firePropertyChangedEvent(nameof(EdgeC12_IsEnabled));
                    firePropertyChangedEvent(nameof(EdgeE1_IsEnabled));
                    firePropertyChangedEvent(nameof(EdgeE2_IsEnabled));
                    break;
                // A design-code change affects both the shape of the E1/E2 operands (ETAD) and the
                // labels (ICC).
                case "Common.DesignCode":
                    refreshOperands();
                    firePropertyChangedEvent(nameof(EdgeC11_Description));
                    firePropertyChangedEvent(nameof(EdgeE1_Description));
                    firePropertyChangedEvent(nameof(EdgeC12_Description));
                    firePropertyChangedEvent(nameof(EdgeE2_Description));
                    break;
                // Single-value cases re-read only that field, in the main unit.
                case "Geometry.ComponentThickness":
                    ComponentThickness_Value = Position.Geometry.ComponentThickness[MainLinearUnit];
                    break;
                case "Geometry.EdgeC11":
                    firePropertyChangedEvent(nameof(EdgeC11_IsChecked));
                    firePropertyChangedEvent(nameof(EdgeC11_IsEnabled));
                    break;
                case "Geometry.c11":
                    EdgeC11_Value = Position.Geometry.c11[MainLinearUnit];
                    break;
                case "Geometry.EdgeC12":
                    firePropertyChangedEvent(nameof(EdgeC12_IsChecked));
                    firePropertyChangedEvent(nameof(EdgeC12_IsEnabled));
                    break;
                case "Geometry.c12":
                    EdgeC12_Value = Position.Geometry.c12[MainLinearUnit];
                    break;
                case "Geometry.EdgeE1":
                    firePropertyChangedEvent(nameof(EdgeE1_IsChecked));
                    firePropertyChangedEvent(nameof(EdgeE1_IsEnabled));
                    break;
                case "Geometry.e1":
                    EdgeE1_Value = Position.Geometry.e1[MainLinearUnit];
                    break;
                case "Geometry.EdgeE2":
                    firePropertyChangedEvent(nameof(EdgeE2_IsChecked));
                    firePropertyChangedEvent(nameof(EdgeE2_IsEnabled));
                    break;
                case "Geometry.e2":
                    EdgeE2_Value = Position.Geometry.e2[MainLinearUnit];
                    break;
                case "Geometry.ConcreteCoverBack":
                    ConcreteCoverBack_Value = Position.Geometry.ConcreteCoverBack[MainLinearUnit];
                    break;
                // Rail-pair changes only forward notifications under these names; no value is read
                // here.
                case "Geometry.RailPairUsed":
                    firePropertyChangedEvent("UseRailPair_IsChecked");
                    firePropertyChangedEvent("RailPairHint_Visible");
                    break;
                case "Geometry.RailPairMargin":
                    firePropertyChangedEvent("RailPairMargin_Value");
                    break;
            }
        }

        /// <summary>
        /// Reacts only to MainLinearUnit changes. Values are re-read through MainLinearUnit, so
        /// they come back in whatever unit the service now reports; for example, a thickness shown
        /// as 20 in cm becomes 200 in mm.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            if (String.Equals(propertyName, nameof(MainLinearUnit)))
            {
                // The digit count is chosen by symbol string, so any symbol other than mm or cm,
                // such as m, gets 2.
                switch (unit.Symbol)
                {
                    case "mm":
                        LinearDigits = 0;
                        break;
                    case "cm":
                        LinearDigits = 1;
                        break;
                    default:
                        LinearDigits = 2;
                        break;
                }
                // Unit notifications are raised before the values are reloaded in the new unit.
                firePropertyChangedEvent(nameof(MainLinearUnit));
                firePropertyChangedEvent(nameof(MainLinearUnit_Value));
                // Reassigning changed values goes through OnPropertyChanged, so the rounded values
                // are also written back to the model.
                ComponentThickness_Value = Position.Geometry.ComponentThickness[MainLinearUnit];
                EdgeC11_Value = Position.Geometry.c11[MainLinearUnit];
                EdgeC12_Value = Position.Geometry.c12[MainLinearUnit];
                EdgeE1_Value = Position.Geometry.e1[MainLinearUnit];
                EdgeE2_Value = Position.Geometry.e2[MainLinearUnit];
                ConcreteCoverBack_Value = Position.Geometry.ConcreteCoverBack[MainLinearUnit];
            }
        }

        /// <summary>
        /// An empty property name is the INotifyPropertyChanged convention for all properties, so
        /// bindings re-read every resource-backed label.
        /// </summary>
        public void RefreshLanguage()
        {
            firePropertyChangedEvent(string.Empty);
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Order matters: operands are built first, then the instance is attached to the view
        /// controller before the values are loaded. Values are loaded only when a view controller
        /// exists; otherwise they stay at 0. Unit-change callbacks can arrive only after
        /// MeasurementService.attach.
        /// </summary>
        protected internal override void OnLoaded()
        {
            refreshOperands();
            if (ViewController != null)
            {
                ViewController.Attach(this);
                ComponentThickness_Value = Position.Geometry.ComponentThickness[MainLinearUnit];
                EdgeC11_Value = Position.Geometry.c11[MainLinearUnit];
                EdgeC12_Value = Position.Geometry.c12[MainLinearUnit];
                EdgeE1_Value = Position.Geometry.e1[MainLinearUnit];
                EdgeE2_Value = Position.Geometry.e2[MainLinearUnit];
                ConcreteCoverBack_Value = Position.Geometry.ConcreteCoverBack[MainLinearUnit];
            }
            if (MeasurementService != null)
            {
                MeasurementService.attach(this);
            }
        }

        protected internal override void OnUnLoaded()
        {
        }

        /// <summary>
        /// Detaches from the same two sources that OnLoaded attached to, each guarded by a null
        /// check.
        /// </summary>
        public override void Dispose()
        {
            if (ViewController != null)
            {
                ViewController.Detach(this);
            }
            if (MeasurementService != null)
            {
                MeasurementService.detach(this);
            }
        }

        /// <summary>
        /// For the six lengths, the new value is taken to be in the main unit, rounded with
        /// roundValue on a millimetre grid, and stored in the model in the main unit. For example,
        /// with cm and a rounding value of 1, 12.34 becomes 123.4 mm, rounds to 123 mm and is
        /// stored as 12.3. LinearDigits and any other property go straight to the base call.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == ComponentThicknessProperty)
            {
                var val = (double)args.NewValue;
                var valueLinear = roundValue(Linear.Create(val, MainLinearUnit), MainLinearUnitRoundingValue,
                    Linear.mm);
                // The model is indexed by unit, so the value is stored in the same unit that the
                // loaders read it back in.
                Position.Geometry.ComponentThickness[MainLinearUnit] = valueLinear.Value(MainLinearUnit);
            }
            else if (args.Property == EdgeC11Property)
            {

                var val = (double)args.NewValue;
                var valueLinear = roundValue(Linear.Create(val, MainLinearUnit), MainLinearUnitRoundingValue,
                    Linear.mm);
                Position.Geometry.c11[MainLinearUnit] = valueLinear.Value(MainLinearUnit);
            }
            else if (args.Property == EdgeC12Property)
            {
                var val = (double)args.NewValue;
                var valueLinear = roundValue(Linear.Create(val, MainLinearUnit), MainLinearUnitRoundingValue,
                    Linear.mm);
                Position.Geometry.c12[MainLinearUnit] = valueLinear.Value(MainLinearUnit);
            }
            else if (args.Property == EdgeE1Property)
            {
                var val = (double)args.NewValue;
                var valueLinear = roundValue(Linear.Create(val, MainLinearUnit), MainLinearUnitRoundingValue,
                    Linear.mm);
                Position.Geometry.e1[MainLinearUnit] = valueLinear.Value(MainLinearUnit);
            }
            else if (args.Property == EdgeE2Property)
            {
                var val = (double)args.NewValue;
                var valueLinear = roundValue(Linear.Create(val, MainLinearUnit), MainLinearUnitRoundingValue,
                    Linear.mm);
                Position.Geometry.e2[MainLinearUnit] = valueLinear.Value(MainLinearUnit);
            }
            else if (args.Property == ConcreteCoverBackProperty)
            {
                var val = (double)args.NewValue;
                var valueLinear = roundValue(Linear.Create(val, MainLinearUnit), MainLinearUnitRoundingValue,
                    Linear.mm);
                Position.Geometry.ConcreteCoverBack[MainLinearUnit] = valueLinear.Value(MainLinearUnit);
            }
            // Base handling runs last, after the model already holds the rounded value.
            base.OnPropertyChanged(args);
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Turns the command parameter into a Position.Geometry property name. Every "_Value" is
        /// removed, then the four edge names are renamed, e.g. EdgeE1_Value becomes e1, while
        /// ComponentThickness_Value and ConcreteCoverBack_Value become ComponentThickness and
        /// ConcreteCoverBack. Nothing happens without a parameter or a focus service.
        /// </summary>
        private void executeGotFocus(object parameter)
        {
            var focusService = this.getService<IFocusService>();
            if (parameter != null && focusService != null)
            {
                var prop = parameter.ToString().Replace("_Value", "");
                switch (prop)
                {
                    case "EdgeC11":
                        prop = "c11";
                        break;
                    case "EdgeC12":
                        prop = "c12";
                        break;
                    case "EdgeE1":
                        prop = "e1";
                        break;
                    case "EdgeE2":
                        prop = "e2";
                        break;
                }
                focusService.Focus(Position.Geometry, prop);
            }
        }

        /// <summary>
        /// Same mapping as executeGotFocus but ends in UnFocus; both switches must stay identical
        /// so focus and unfocus name the same property.
        /// </summary>
        private void executeLostFocus(object parameter)
        {
            var focusService = this.getService<IFocusService>();
            if (parameter != null && focusService != null)
            {
                var prop = parameter.ToString().Replace("_Value", "");
                switch (prop)
                {
                    case "EdgeC11":
                        prop = "c11";
                        break;
                    case "EdgeC12":
                        prop = "c12";
                        break;
                    case "EdgeE1":
                        prop = "e1";
                        break;
                    case "EdgeE2":
                        prop = "e2";
                        break;
                }
                focusService.UnFocus(Position.Geometry, prop);
            }
        }

        /// <summary>
        /// Rounds value to a multiple of digits measured in roundUnit and returns it in roundUnit;
        /// digits is a step, not a decimal count. With mm and a step of 5, 123.4 mm gives 24.68,
        /// which rounds to 25, times 5 is 125 mm. A step of 0 throws ArgumentException. Math.Round
        /// sends midpoints to the even neighbour (2.5 gives 2), and Math.Abs makes the result
        /// non-negative, so -3 mm becomes 3 mm.
        /// </summary>
        public Linear roundValue(Linear value, double digits, MeasurementUnit<Linear> roundUnit)
        {
            if (digits == 0)
            {
                throw new ArgumentException("digits cannot be 0");
            }
            var ret = Linear.Create(Math.Abs((int)Math.Round(value.Value(roundUnit) / digits) * digits), roundUnit);
            // Cutting the SI value to 10 decimals removes floating-point residue left by the
            // multiplication, such as a trailing ...00000001.
            ret.ValueSI = Math.Round(ret.ValueSI, 10);
            return ret;
        }

        /// <summary>
        /// Does nothing without VarNameService, which leaves earlier operands in place. C11 and C12
        /// always come straight from the variable-name service, while E1 and E2 depend on the
        /// design code.
        /// </summary>
        private void refreshOperands()
        {
            if (VarNameService != null)
            {
                C11 = VarNameService["Geometry.C11"].AsOperand();
                C12 = VarNameService["Geometry.C12"].AsOperand();
                if (Position.Common.DesignCode == EDesignCode.ETAD)
                {
                    // For ETAD, E1 becomes an equation: a variable e with index 1, " = ", then the
                    // service's E1 operand minus a variable x. E2 gets the same shape with index
                    // 2. Each call creates new objects, so the setters always notify.
                    E1 = new Operation
                    {
                        Operand1 = new VarnameOperand()
                        {
                            Name = "e",
                            Index = "1"
                        },
                        Operator = " = ",
                        Operand2=new Operation
                        {
                            Operand1 = VarNameService["Geometry.E1"].AsOperand(),
                            Operator="-",
                            Operand2=new VarnameOperand{Name="x"}
                        }
                    };

                    E2 = new Operation
                    {
                        Operand1 = new VarnameOperand()
                        {
                            Name = "e",
                            Index = "2"
                        },
                        Operator = " = ",
                        Operand2 = new Operation
                        {
                            Operand1 = VarNameService["Geometry.E2"].AsOperand(),
                            Operator = "-",
                            Operand2 = new VarnameOperand { Name = "x" }
                        }
                    };

                }
                else
                {
                    // Other design codes use the plain operands from the service.
                    E1 = VarNameService["Geometry.E1"].AsOperand();
                    E2 = VarNameService["Geometry.E2"].AsOperand();
                }
            }
        }
        #endregion
    }
}
