/*
 * Exposes a 3D options object to the view as bindable properties, reading and writing each
 * option's Value and showing defaults when there are no options. The three standard edge lengths
 * are stored in the base unit but are shown and typed in the measurement service's main linear
 * unit, with centimetres used when there is no service. Assigning Options subscribes to the
 * options' change notifications and attaches this instance to the measurement service from the
 * options' service container; Dispose undoes both by clearing Options. Option changes and
 * main-unit changes are both re-raised as PropertyChanged events under this view model's property
 * names.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Media;
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Options.Resources;
using VALDEZO.Services;
using VALDEZO.Windows.Commands;

namespace VALDEZO.Options
{
    /// <summary>
    /// Every read-only Description property returns a localized label from Option3DResource, and
    /// each *_Option property has a matching label.
    /// </summary>
    class Option3DControlViewModel : IViewModel, INotifyPropertyChanged, IDisposable, IMeasurementServiceListener
    {
        #region Fields

        /// <summary>
        /// Backing store for Options; only its setter should assign it, so that event subscriptions
        /// and the measurement service stay in step with it.
        /// </summary>
        Options3D m_options;

        /// <summary>
        /// Backing store for MeasurementService; its setter attaches this listener to, and detaches
        /// it from, the service.
        /// </summary>
        IMeasurementService m_measurementService;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// With this constructor Options stays null, so every getter returns its fallback and every
        /// guarded setter does nothing until Options is assigned.
        /// </summary>
        public Option3DControlViewModel()
        {
            SetDefaultCommand = new ActionCommand(setDefault);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the command exists before Options is assigned
        /// and wired up.
        /// </summary>
        public Option3DControlViewModel(Options3D options)
            : this()
        {
            Options = options;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Unit symbol in square brackets, taken from the same unit that the edge getters convert
        /// into, so the label and the numbers always agree.
        /// </summary>
        public string MainLinearUnit_Value
        {
            get
            {
                return string.Format("[{0}]", getLinearUnit().Symbol);
            }
        }

        public string StandardEdgeXDescription
        {
            get
            {
                return Option3DResource.EdgeXToScaleUp;
            }
        }

        /// <summary>
        /// Text view of the X edge length in the current display unit.
        /// </summary>
        public string StandardEdgeXOption
        {
            [DebuggerStepThrough]
            get
            {
                // A missing Options or option yields 0, which is still converted and formatted, so
                // the field shows a formatted zero rather than being blank.
                double value = 0;
                //
                if (Options != null && Options.StandardEdgeXOption != null)
                {
                    value = Options.StandardEdgeXOption.Value;
                }
                //
                value = getLinearUnit().FromBaseunit(value);
                //
                return getString(value);
                //
            }

            // Text is parsed as a number in the display unit and converted back to the base unit
            // before it is stored.
            set
            {
                double valueDouble = 0;
                //
                if (double.TryParse(value, out valueDouble))
                {
                    // Input that does not parse as a double, such as "abc", is ignored and the
                    // stored length keeps its old value; parsing uses the current culture's number
                    // format.
                    Options.StandardEdgeXOption.Value = getLinearUnit().ToBaseunit(valueDouble);
                }
            }
        }

        public string StandardEdgeYDescription
        {
            get
            {
                return Option3DResource.EdgeYToScaleUp;
            }
        }

        /// <summary>
        /// Y edge counterpart of StandardEdgeXOption, with the same unit conversion in the getter
        /// and the same parse-and-ignore rule in the setter.
        /// </summary>
        public string StandardEdgeYOption
        {
            [DebuggerStepThrough]
            get
            {
                double value = 0;
                //
                if (Options != null && Options.StandardEdgeYOption != null)
                {
                    value = Options.StandardEdgeYOption.Value;
                }
                //
                value = getLinearUnit().FromBaseunit(value);
                //
                return getString(value);
                //
            }

            set
            {
                double valueDouble = 0;
                //
                if (double.TryParse(value, out valueDouble))
                {
                    Options.StandardEdgeYOption.Value = getLinearUnit().ToBaseunit(valueDouble);
                }
            }
        }

        public string StandardEdgeZDescription
        {
            get
            {
                return Option3DResource.EdgeZToScaleUp;
            }
        }

        /// <summary>
        /// Z edge counterpart of StandardEdgeXOption, with the same unit conversion and parsing
        /// rules.
        /// </summary>
        public string StandardEdgeZOption
        {
            [DebuggerStepThrough]
            get
            {
                double value = 0;
                //
                if (Options != null && Options.StandardEdgeZOption != null)
                {
                    value = Options.StandardEdgeZOption.Value;
                }
                //
                value = getLinearUnit().FromBaseunit(value);
                //
                return getString(value);
                //
            }

            set
            {
                double valueDouble = 0;
                //
                if (double.TryParse(value, out valueDouble))
                {
                    Options.StandardEdgeZOption.Value = getLinearUnit().ToBaseunit(valueDouble);
                }
            }

        }

        public string BackgroundColorDescription
        {
            get
            {
                return Option3DResource.Background;
            }
        }

        /// <summary>
        /// Each color property returns default(Color) (all four channels zero) when Options or that
        /// option is missing, and its setter then drops the value.
        /// </summary>
        public Color BackgroundColorOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.BackgroundColorOption != null)
                {
                    return Options.BackgroundColorOption.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.BackgroundColorOption != null)
                {
                    Options.BackgroundColorOption.Value = value;
                }
            }
        }

        public string TriangleDegreeDescription
        {
            get
            {
                return Option3DResource.DegreesOfTriangleInCircle;
            }
        }

        /// <summary>
        /// Bounds and step are only exposed for the view; the setter does not clamp, so 3 to 120 in
        /// steps of 3 gives the 40 values 3, 6, ..., 120.
        /// </summary>
        public int TriangleDegreeOption_Min
        {
            get
            {
                return 3;
            }
        }

        public int TriangleDegreeOption_Max
        {
            get
            {
                return 120;
            }
        }

        public int TriangleDegreeOption_Step
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Falls back to the minimum of 3 rather than 0 when there is no option, so the value stays
        /// inside the exposed range.
        /// </summary>
        public int TriangleDegreeOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.TriangleDegreeOption != null)
                {
                    return Options.TriangleDegreeOption.Value;
                }
                //
                return TriangleDegreeOption_Min;
            }

            set
            {
                if (Options != null && Options.TriangleDegreeOption != null)
                {
                    Options.TriangleDegreeOption.Value = value;
                }
            }
        }

        public string DimensionlineColor1Description
        {
            get
            {
                return Option3DResource.DimensionLineUnselected;
            }
        }

        public Color DimensionlineColor1Option
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.DimensionlineColor1Option != null)
                {
                    return Options.DimensionlineColor1Option.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.DimensionlineColor1Option != null)
                {
                    Options.DimensionlineColor1Option.Value = value;
                }
            }
        }

        public string DimensionlineSizeScaleDescription
        {
            get
            {
                return Option3DResource.ScaleOfDimensionLineSize;
            }
        }

        /// <summary>
        /// 0.5 to 1.5 in steps of 0.1 gives 11 values; the setter does not enforce them, and the
        /// getter falls back to 0.5.
        /// </summary>
        public double DimensionlineSizeScaleOption_Min
        {
            get
            {
                return 0.5;
            }
        }

        public double DimensionlineSizeScaleOption_Max
        {
            get
            {
                return 1.5;
            }
        }

        public double DimensionlineSizeScaleOption_Step
        {
            get
            {
                return 0.1;
            }
        }

        public double DimensionlineSizeScaleOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.DimensionlineSizeScaleOption != null)
                {
                    return Options.DimensionlineSizeScaleOption.Value;
                }
                //
                return DimensionlineSizeScaleOption_Min;
            }

            set
            {
                if (Options != null && Options.DimensionlineSizeScaleOption != null)
                {
                    Options.DimensionlineSizeScaleOption.Value = value;
                }
            }
        }

        public string DimensionlineThicknessDescription
        {
            get
            {
                return Option3DResource.ThicknessOfDimensionLines;
            }
        }

        /// <summary>
        /// 0.5 to 5 in steps of 0.25 gives 19 values; the getter falls back to 0.5.
        /// </summary>
        public double DimensionlineThicknessOption_Min
        {
            get
            {
                return 0.5;
            }
        }

        public double DimensionlineThicknessOption_Max
        {
            get
            {
                return 5;
            }
        }

        public double DimensionlineThicknessOption_Step
        {
            get
            {
                return 0.25;
            }
        }

        public double DimensionlineThicknessOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.DimensionlineThicknessOption != null)
                {
                    return Options.DimensionlineThicknessOption.Value;
                }
                //
                return DimensionlineThicknessOption_Min;
            }

            set
            {
                if (Options != null && Options.DimensionlineThicknessOption != null)
                {
                    Options.DimensionlineThicknessOption.Value = value;
                }
            }
        }

        public string LoadColor1Description
        {
            get
            {
                return Option3DResource.LoadColor1;
            }
        }

        public Color LoadColor1Option
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.LoadColor1Option != null)
                {
                    return Options.LoadColor1Option.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.LoadColor1Option != null)
                {
                    Options.LoadColor1Option.Value = value;
                }
            }
        }

        public string LoadColor2Description
        {
            get
            {
                return Option3DResource.LoadColor2;
            }
        }

        public Color LoadColor2Option
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.LoadColor2Option != null)
                {
                    return Options.LoadColor2Option.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.LoadColor2Option != null)
                {
                    Options.LoadColor2Option.Value = value;
                }
            }
        }

        public string RailColorDescription
        {
            get
            {
                return Option3DResource.ChannelColor;
            }
        }

        public Color RailColorOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.RailColorOption != null)
                {
                    return Options.RailColorOption.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.RailColorOption != null)
                {
                    Options.RailColorOption.Value = value;
                }
            }
        }

        public string SlabColorDescription
        {
            get
            {
                return Option3DResource.SlabColor;
            }
        }

        public Color SlabColorOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.SlabColorOption != null)
                {
                    return Options.SlabColorOption.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.SlabColorOption != null)
                {
                    Options.SlabColorOption.Value = value;
                }
            }
        }

        public string LoadCorridorColorDescription
        {
            get
            {
                return Option3DResource.LoadCorridorColor;
            }
        }

        public Color LoadCorridorColorOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.LoadCorridorColorOption != null)
                {
                    return Options.LoadCorridorColorOption.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.LoadCorridorColorOption != null)
                {
                    Options.LoadCorridorColorOption.Value = value;
                }
            }
        }

        public string VirtualBoxColorDescription
        {
            get
            {
                return Option3DResource.ColorOfVirtualBoxes;
            }
        }

        public Color VirtualBoxColorOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.VirtualBoxColorOption != null)
                {
                    return Options.VirtualBoxColorOption.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.VirtualBoxColorOption != null)
                {
                    Options.VirtualBoxColorOption.Value = value;
                }
            }
        }

        public string AnchorColorDescription
        {
            get
            {
                return Option3DResource.ColorOfAnchors;
            }
        }

        public Color AnchorColorOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.AnchorColorOption != null)
                {
                    return Options.AnchorColorOption.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.AnchorColorOption != null)
                {
                    Options.AnchorColorOption.Value = value;
                }
            }
        }

        public string BoltColorDescription
        {
            get
            {
                return Option3DResource.ColorOfScrews;
            }
        }

        public Color BoltColorOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.BoltColorOption != null)
                {
                    return Options.BoltColorOption.Value;
                }
                //
                return new Color();
            }

            set
            {
                if (Options != null && Options.BoltColorOption != null)
                {
                    Options.BoltColorOption.Value = value;
                }
            }
        }

        /// <summary>
        /// Assigning the options object moves the change subscription and the measurement service
        /// over to the new object.
        /// </summary>
        public Options3D Options
        {
            [DebuggerStepThrough]
            get
            {
                return m_options;
            }

            set
            {
                // Assigning the same instance again does nothing, which keeps a second handler
                // from being attached.
                if (value != Options)
                {
                    // Unsubscribe from the old object before the field changes, or it would keep
                    // raising events into this view model.
                    if (Options != null)
                    {
                        Options.PropertyChanged -= OnOptionsChanged;
                    }
                    m_options = value;
                    if (Options != null)
                    {
                        Options.PropertyChanged += OnOptionsChanged;
                        // The null-conditional gives a null service when the options have no
                        // container, and getLinearUnit then falls back to centimetres.
                        MeasurementService = Options.ServiceContainer?.GetService<IMeasurementService>();
                    }
                    else
                    {
                        // Clearing Options (as Dispose does) also detaches this listener from the
                        // measurement service.
                        MeasurementService = null;
                    }
                }
            }
        }

        public string EditFontSizeDescription
        {
            get
            {
                return Option3DResource.SizeOfEdits;
            }
        }

        /// <summary>
        /// 1 to 10 in steps of 1 gives 10 values; the getter falls back to 1.
        /// </summary>
        public int EditFontSizeOption_Min
        {
            get
            {
                return 1;
            }
        }

        public int EditFontSizeOption_Max
        {
            get
            {
                return 10;
            }
        }

        public int EditFontSizeOption_Step
        {
            get
            {
                return 1;
            }
        }

        public int EditFontSizeOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.EditFontSizeOption != null)
                {
                    return Options.EditFontSizeOption.Value;
                }
                //
                return EditFontSizeOption_Min;
            }

            set
            {
                if (Options != null && Options.EditFontSizeOption != null)
                {
                    Options.EditFontSizeOption.Value = value;
                }
            }
        }

        public string DisplayUnitDescription
        {
            get
            {
                return Option3DResource.MeasurementUnit;
            }
        }

        /// <summary>
        /// Falls back to an empty string when there is no option; the setter stores any string and
        /// does not check it against DisplayUnitOptionList.
        /// </summary>
        public string DisplayUnitOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.DisplayUnitOption != null)
                {
                    return Options.DisplayUnitOption.Value;
                }
                //
                return string.Empty;
            }

            set
            {
                if (Options != null && Options.DisplayUnitOption != null)
                {
                    Options.DisplayUnitOption.Value = value;
                }
            }
        }

        /// <summary>
        /// Linear unit symbols supplied by the measurement library, used as the choices for
        /// DisplayUnitOption.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> DisplayUnitOptionList
        {
            get
            {
                return MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnitSymbols();
            }
        }

        /// <summary>
        /// Fixed integer codes offered for both renderer selections; the view model only stores the
        /// chosen number.
        /// </summary>
        ObservableCollection<int> rendererTypes = new ObservableCollection<int>() { 0, 1, 2 };
        public ObservableCollection<int> RendererTypes
        {
            get { return rendererTypes; }
        }

        public string RendererTypeDescription
        {
            get
            {
                return Option3DResource.TypeOfRenderingEngine;
            }
        }

        public string RendererTypeHint
        {
            get
            {
                return Option3DResource.TheChangeWillTakeEffectOnlyAfterTheApplicationIsRestarted;
            }
        }

        /// <summary>
        /// Returns 0 when there is no option; RendererTypeForPrintOption below follows the same
        /// pattern.
        /// </summary>
        public int RendererTypeOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.RendererTypeOption != null)
                {
                    return Options.RendererTypeOption.Value;
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                if (Options != null && Options.RendererTypeOption != null)
                {
                    Options.RendererTypeOption.Value = value;
                }
            }
        }

        public string RendererTypeForPrintDescription
        {
            get
            {
                return Option3DResource.TypeOfRenderingEngineForPrinting;
            }
        }

        public int RendererTypeForPrintOption
        {
            [DebuggerStepThrough]
            get
            {
                if (Options != null && Options.RendererTypeForPrintOption != null)
                {
                    return Options.RendererTypeForPrintOption.Value;
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                if (Options != null && Options.RendererTypeForPrintOption != null)
                {
                    Options.RendererTypeForPrintOption.Value = value;
                }
            }
        }

        public string Use2DInsteadOf3DWhenPrintingOption_Description
        {
            get
            {
                return Option3DResource._2DInsteadOf3DWhenPrinting;
            }
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so a missing Options or option reads as false.
        /// </summary>
        public bool Use2DInsteadOf3DWhenPrintingOption
        {
            get
            {
                return Options != null && Options.Use2DInsteadOf3DWhenPrintingOption != null && Options.Use2DInsteadOf3DWhenPrintingOption.Value; // Use default value!
            }

            set
            {
                if (Options != null && Options.Use2DInsteadOf3DWhenPrintingOption != null)
                {
                    Options.Use2DInsteadOf3DWhenPrintingOption.Value = value;
                }
            }
        }

        #endregion Properties

        #region Properties IViewModel Members

        /// <summary>
        /// Bound with an option as its parameter; see setDefault.
        /// </summary>
        public ActionCommand SetDefaultCommand { get; set; }      

        #endregion Properties IViewModel Members

        #region Properties IMeasurementServiceListener Members

        /// <summary>
        /// Private, so only the Options setter changes it.
        /// </summary>
        IMeasurementService MeasurementService
        {
            [DebuggerStepThrough]
            get
            {
                return m_measurementService;
            }

            // There is no equality check, so assigning the current service detaches this listener
            // and then attaches it again.
            set
            {
                // Detach from the old service before replacing it, or that service would keep
                // calling OnMeasurementUnitChanged.
                if (MeasurementService != null)
                {
                    MeasurementService.detach(this);
                }
                m_measurementService = value;
                if (MeasurementService != null)
                {
                    MeasurementService.attach(this);
                }
            }
        }

        #endregion Properties IMeasurementServiceListener Members

        #region Events IViewModel Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events INotifyPropertyChanged Members

        #region Methods IDisposable Members

        /// <summary>
        /// Clearing Options drops the options subscription and the measurement-service attachment
        /// in one step through the two property setters.
        /// </summary>
        public void Dispose()
        {
            Options = null;
        }

        #endregion Methods

        #region Methods IMeasurementServiceListener Members

        /// <summary>
        /// Only a change of the main linear unit matters, because it alone affects the bracketed
        /// label and the three converted edge lengths; their getters re-read the unit from the
        /// service.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            if (string.Equals(nameof(IMeasurementService.MainLinearUnit), propertyName))
            {
                firePropertyChangedEvent(nameof(MainLinearUnit_Value));
                firePropertyChangedEvent(nameof(StandardEdgeXOption));
                firePropertyChangedEvent(nameof(StandardEdgeYOption));
                firePropertyChangedEvent(nameof(StandardEdgeZOption));
            }
        }

        #endregion Methods IMeasurementServiceListener Members

        #region Methods

        /// <summary>
        /// Unit for converting between the stored base values and the displayed ones; it is
        /// centimetres whenever no measurement service is attached.
        /// </summary>
        MeasurementUnit<Linear> getLinearUnit()
        {
            if (MeasurementService == null)
            {
                return Linear.cm;
            }
            else
            {
                return MeasurementService.MainLinearUnit;
            }
        }

        /// <summary>
        /// All three edge getters format through this one helper, so they share the same number
        /// formatting.
        /// </summary>
        string getString(double value)
        {
            return MathPlus.FormatString(value, 3, 1);
        }

        /// <summary>
        /// The null check skips raising the event when nothing is subscribed.
        /// </summary>
        void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Resets only the single IOption passed as the command parameter; any other parameter,
        /// including null, is ignored.
        /// </summary>
        void setDefault(object parameter)
        {
            if (parameter is IOption)
            {
                ((IOption)parameter).SetDefault();
            }
        }

        /// <summary>
        /// Maps an options property name to a view-model property name by removing ".Value", so for
        /// example "BackgroundColorOption.Value" is raised as "BackgroundColorOption"; this works
        /// because the view-model properties use the same names as the options.
        /// </summary>
        void OnOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChangedEvent(e.PropertyName.Replace(".Value", ""));
        }
        #endregion Methods
    }
}
