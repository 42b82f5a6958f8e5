/*
 * Groups the 3D view and print settings into one object whose members are separate option objects,
 * each looked up by a string key in a dictionary through an OptionFactory when the public
 * constructor runs. Every option except AskForDirect3DLevel9_3 sits behind a property whose
 * internal setter moves a PropertyChanged subscription from the old option to the new one. A
 * change inside any such option therefore comes back out of this object as an event named after
 * the property plus the inner name. Explicit IOptions3D and IOptionsGraphic members hand the same
 * instances out as IOption<T>. SetDefault resets the options through reflection, and Clone
 * rebuilds the set as copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Media;
using VALDEZO.Contracts;

namespace VALDEZO.Options
{
    /// <summary>
    /// IOptions3D must bring in IOption and IOptionsGraphic, since members of both are implemented
    /// explicitly below. Code holding the interface sees only IOption&lt;T&gt; views, while code in
    /// this assembly can also replace whole options through the internal setters.
    /// </summary>
    class Options3D : IOptions3D
    {
        /// <summary>
        /// Leaves every option field null and hooks no handlers. Clone uses it so that its object
        /// initializer can fill each option in through the setters, which attach the relay handlers
        /// to the copy.
        /// </summary>
        protected Options3D() { }

        /// <summary>
        /// Each option is assigned through its property rather than its field, so the setter
        /// subscribes the relay handler at once and later changes inside the option are reported by
        /// this object. What create does when a key is absent from the dictionary is decided by the
        /// factory, not here.
        /// </summary>
        public Options3D(OptionFactory factory, Dictionary<string, IOptionReference> options)
        {
            // Keys here follow the pattern Options3D, a dot, then the property name, and the type
            // argument has to match the property's Option<T> type for the assignment to compile.
            StandardEdgeXOption = factory.create<double>(options, "Options3D.StandardEdgeXOption");
            StandardEdgeYOption = factory.create<double>(options, "Options3D.StandardEdgeYOption");
            StandardEdgeZOption = factory.create<double>(options, "Options3D.StandardEdgeZOption");
            TriangleDegreeOption = factory.create<int>(options, "Options3D.TriangleDegreeOption");
            BackgroundColorOption = factory.create<Color>(options, "Options3D.BackgroundColorOption");
            DimensionlineColor1Option = factory.create<Color>(options, "Options3D.DimensionlineColor1Option");
            DimensionlineSizeScaleOption = factory.create<double>(options, "Options3D.DimensionlineSizeScaleOption");
            DistanceBetweenDimensionLinesOption = factory.create<double>(options, "Options3D.DistanceBetweenDimensionLinesOption");
            DimensionlineThicknessOption = factory.create<double>(options, "Options3D.DimensionlineThicknessOption");
            LoadColor1Option = factory.create<Color>(options, "Options3D.LoadColor1Option");
            LoadColor2Option = factory.create<Color>(options, "Options3D.LoadColor2Option");
            RailColorOption = factory.create<Color>(options, "Options3D.RailColorOption");
            SlabColorOption = factory.create<Color>(options, "Options3D.SlabColorOption");
            LoadCorridorColorOption = factory.create<Color>(options, "Options3D.LoadCorridorColorOption");
            VirtualBoxColorOption = factory.create<Color>(options, "Options3D.VirtualBoxColorOption");
            EditFontSizeOption = factory.create<int>(options, "Options3D.EditFontSizeOption");
            AnchorColorOption = factory.create<Color>(options, "Options3D.AnchorColorOption");
            BoltColorOption = factory.create<Color>(options, "Options3D.BoltColorOption");
            // DisplayUnitOption is the only option created with a string value type; its setter
            // and relay handler work exactly like the numeric and Color ones.
            DisplayUnitOption = factory.create<string>(options, "Options3D.DisplayUnitOption");
            // Here the key drops the Option suffix, reading Options3D.RendererType while the
            // property is RendererTypeOption; renaming the property must leave this key alone, or
            // a different dictionary entry would be looked up.
            RendererTypeOption = factory.create<int>(options, "Options3D.RendererType");
            // Same key pattern without the suffix: Options3D.RendererTypeForPrint feeds
            // RendererTypeForPrintOption.
            RendererTypeForPrintOption = factory.create<int>(options, "Options3D.RendererTypeForPrint");
            // AskForDirect3DLevel9_3 is stored in a plain auto-property, so no relay handler is
            // attached and changes inside it raise no event on this object.
            AskForDirect3DLevel9_3 = factory.create<bool>(options, "Options3D.AskForDirect3DLevel9_3");
           // The option's SetDefault runs immediately after create, on every construction through
           // this constructor, before any other code can read the option.
           AskForDirect3DLevel9_3.SetDefault();
            // The key again lacks the Option suffix: Options3D.Use2DInsteadOf3DWhenPrinting feeds
            // Use2DInsteadOf3DWhenPrintingOption.
            Use2DInsteadOf3DWhenPrintingOption = factory.create<bool>(options, "Options3D.Use2DInsteadOf3DWhenPrinting");


        }

        #region IOption implementation
        /// <summary>
        /// The object as a whole carries no single value, so reading Value through the IOption
        /// interface always throws NotSupportedException; callers must read the individual options
        /// instead.
        /// </summary>
        object IOption.Value { [DebuggerStepThrough]get { throw new NotSupportedException(); } }
        #endregion

        #region IOptionsGraphic

        #region StandardEdgeXOption
        /// <summary>
        /// The IOptionsGraphic view returns the same Option&lt;double&gt; instance as the public
        /// property, only typed as IOption&lt;double&gt;, so both routes reach one object.
        /// </summary>
        IOption<double> IOptionsGraphic.StandardEdgeXOption { get { return this.StandardEdgeXOption; } }
        #endregion

        #region StandardEdgeYOption
        IOption<double> IOptionsGraphic.StandardEdgeYOption { get { return this.StandardEdgeYOption; } }
        #endregion

        #region StandardEdgeZOption
        IOption<double> IOptionsGraphic.StandardEdgeZOption { get { return this.StandardEdgeZOption; } }
        #endregion

        #endregion

        #region IOption3D implementation

        /// <summary>
        /// These explicit members only forward to the public properties, so a null option, as left
        /// by the protected constructor, comes back as null rather than failing here.
        /// </summary>
        IOption<int> IOptions3D.TriangleDegreeOption { [DebuggerStepThrough]get { return this.TriangleDegreeOption; } }
        IOption<Color> IOptions3D.BackgroundColorOption { [DebuggerStepThrough]get { return this.BackgroundColorOption; } }
        IOption<Color> IOptions3D.DimensionlineColor1Option { [DebuggerStepThrough]get { return this.DimensionlineColor1Option; } }
        IOption<double> IOptions3D.DimensionlineSizeScaleOption { [DebuggerStepThrough]get { return this.DimensionlineSizeScaleOption; } }
        IOption<double> IOptions3D.DistanceBetweenDimensionLinesOption { [DebuggerStepThrough]get { return this.DistanceBetweenDimensionLinesOption; } }
        IOption<double> IOptions3D.DimensionlineThicknessOption { [DebuggerStepThrough]get { return this.DimensionlineThicknessOption; } }
        IOption<Color> IOptions3D.LoadColor1Option { [DebuggerStepThrough]get { return this.LoadColor1Option; } }
        IOption<Color> IOptions3D.LoadColor2Option { [DebuggerStepThrough]get { return this.LoadColor2Option; } }
        IOption<Color> IOptions3D.RailColorOption { [DebuggerStepThrough]get { return this.RailColorOption; } }
        IOption<Color> IOptions3D.SlabColorOption { [DebuggerStepThrough]get { return this.SlabColorOption; } }
        IOption<Color> IOptions3D.LoadCorridorColorOption { [DebuggerStepThrough]get { return this.LoadCorridorColorOption; } }
        IOption<Color> IOptions3D.VirtualBoxColorOption { [DebuggerStepThrough]get { return this.VirtualBoxColorOption; } }
        IOption<int> IOptions3D.EditFontSizeOption { [DebuggerStepThrough]get { return this.EditFontSizeOption; } }
        IOption<Color> IOptions3D.AnchorColorOption { [DebuggerStepThrough]get { return this.AnchorColorOption; } }
        IOption<Color> IOptions3D.BoltColorOption { [DebuggerStepThrough] get { return this.BoltColorOption; } }
        IOption<string> IOptions3D.DisplayUnitOption { [DebuggerStepThrough] get { return this.DisplayUnitOption; } }
        /// <summary>
        /// IOptions3D names this member RendererType but it returns RendererTypeOption; the next
        /// line does the same for the print renderer.
        /// </summary>
        IOption<int> IOptions3D.RendererType { [DebuggerStepThrough] get { return this.RendererTypeOption; } }
        IOption<int> IOptions3D.RendererTypeForPrint { [DebuggerStepThrough] get { return this.RendererTypeForPrintOption; } }

        /// <summary>
        /// Unlike the other options this one has a public setter and no change handling; assigning
        /// a new option here raises no PropertyChanged and hooks nothing.
        /// </summary>
        public IOption<bool> AskForDirect3DLevel9_3 { get; set; }

        /// <summary>
        /// Forwards to Use2DInsteadOf3DWhenPrintingOption, whose interface member name again drops
        /// the Option suffix.
        /// </summary>
        IOption<bool> IOptions3D.Use2DInsteadOf3DWhenPrinting { [DebuggerStepThrough] get { return this.Use2DInsteadOf3DWhenPrintingOption; } }

        #region StandardEdgeXOption
        /// <summary>
        /// Public getter, internal setter: code outside the assembly can read the option but cannot
        /// replace it, which keeps the handler bookkeeping below in this assembly's hands.
        /// </summary>
        public Option<double> StandardEdgeXOption
        {
            [DebuggerStepThrough]
            get { return m_standardEdgeXOption; }
            internal set
            {
                // An assignment that compares equal to the current option does nothing, which
                // keeps the relay handler from being attached twice and avoids a change event when
                // nothing was replaced.
                if ((value != this.StandardEdgeXOption))
                {
                    if ((this.StandardEdgeXOption != null))
                    {
                        // The old option is unhooked before the field changes, so it can no longer
                        // raise events on this object; a freshly built delegate with the same
                        // target and method matches the one added earlier, which is how the
                        // removal finds it.
                        this.StandardEdgeXOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnStandardEdgeXOptionChanged);
                    }
                    // The field may be set to null here; the null checks on both sides let an
                    // option be set for the first time or cleared without an exception.
                    this.m_standardEdgeXOption = value;
                    if ((this.StandardEdgeXOption != null))
                    {
                        this.StandardEdgeXOption.PropertyChanged += new PropertyChangedEventHandler(this.OnStandardEdgeXOptionChanged);
                    }
                    // After the swap the bare property name is raised, here StandardEdgeXOption,
                    // which listeners can tell apart from the dotted names raised when the
                    // option's own contents change.
                    this.firePropertyChangedEvent("StandardEdgeXOption");
                }
            }
        }
        /// <summary>
        /// Writing this field directly would bypass the unhook, hook and notify steps of the
        /// setter, so assignments go through the property.
        /// </summary>
        private Option<double> m_standardEdgeXOption;
        #endregion

        #region StandardEdgeYOption
        /// <summary>
        /// Same replace-and-notify order as StandardEdgeXOption, with OnStandardEdgeYOptionChanged
        /// as the relay handler.
        /// </summary>
        public Option<double> StandardEdgeYOption
        {
            [DebuggerStepThrough]
            get { return m_standardEdgeYOption; }
            internal set
            {
                if ((value != this.StandardEdgeYOption))
                {
                    if ((this.StandardEdgeYOption != null))
                    {
                        this.StandardEdgeYOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnStandardEdgeYOptionChanged);
                    }
                    this.m_standardEdgeYOption = value;
                    if ((this.StandardEdgeYOption != null))
                    {
                        this.StandardEdgeYOption.PropertyChanged += new PropertyChangedEventHandler(this.OnStandardEdgeYOptionChanged);
                    }
                    this.firePropertyChangedEvent("StandardEdgeYOption");
                }
            }
        }
        private Option<double> m_standardEdgeYOption;
        #endregion

        #region StandardEdgeZOption
        /// <summary>
        /// Mirrors the two properties above; the event raised on replacement is
        /// StandardEdgeZOption.
        /// </summary>
        public Option<double> StandardEdgeZOption
        {
            [DebuggerStepThrough]
            get { return m_standardEdgeZOption; }
            internal set
            {
                if ((value != this.StandardEdgeZOption))
                {
                    if ((this.StandardEdgeZOption != null))
                    {
                        this.StandardEdgeZOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnStandardEdgeZOptionChanged);
                    }
                    this.m_standardEdgeZOption = value;
                    if ((this.StandardEdgeZOption != null))
                    {
                        this.StandardEdgeZOption.PropertyChanged += new PropertyChangedEventHandler(this.OnStandardEdgeZOptionChanged);
                    }
                    this.firePropertyChangedEvent("StandardEdgeZOption");
                }
            }
        }
        private Option<double> m_standardEdgeZOption;
        #endregion

        #region TriangleDegreeOption
        /// <summary>
        /// An int-typed option; the setter logic matches the double options above, and only the
        /// handler and event name differ.
        /// </summary>
        public Option<int> TriangleDegreeOption
        {
            [DebuggerStepThrough]
            get { return m_triangleDegreeOption; }
            internal set
            {
                if ((value != this.TriangleDegreeOption))
                {
                    if ((this.TriangleDegreeOption != null))
                    {
                        this.TriangleDegreeOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnTriangleDegreeOptionChanged);
                    }
                    this.m_triangleDegreeOption = value;
                    if ((this.TriangleDegreeOption != null))
                    {
                        this.TriangleDegreeOption.PropertyChanged += new PropertyChangedEventHandler(this.OnTriangleDegreeOptionChanged);
                    }
                    this.firePropertyChangedEvent("TriangleDegreeOption");
                }
            }
        }
        private Option<int> m_triangleDegreeOption;
        #endregion

        #region BackgroundColorOption
        /// <summary>
        /// Color option; replacing it raises BackgroundColorOption, while a change inside it raises
        /// BackgroundColorOption followed by a dot and the inner name.
        /// </summary>
        public Option<Color> BackgroundColorOption
        {
            [DebuggerStepThrough]
            get { return m_backgroundColorOption; }
            internal set
            {
                if ((value != this.BackgroundColorOption))
                {
                    if ((this.BackgroundColorOption != null))
                    {
                        this.BackgroundColorOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnBackgroundColorOptionChanged);
                    }
                    this.m_backgroundColorOption = value;
                    if ((this.BackgroundColorOption != null))
                    {
                        this.BackgroundColorOption.PropertyChanged += new PropertyChangedEventHandler(this.OnBackgroundColorOptionChanged);
                    }
                    this.firePropertyChangedEvent("BackgroundColorOption");
                }
            }
        }
        private Option<Color> m_backgroundColorOption;
        #endregion

        #region DimensionlineColor1Option
        /// <summary>
        /// Each setter pairs its -= and += with the handler of its own property; pointing one at
        /// another property's handler would relay events under the wrong name.
        /// </summary>
        public Option<Color> DimensionlineColor1Option
        {
            [DebuggerStepThrough]
            get { return m_dimensionlineColor1Option; }
            internal set
            {
                if ((value != this.DimensionlineColor1Option))
                {
                    if ((this.DimensionlineColor1Option != null))
                    {
                        this.DimensionlineColor1Option.PropertyChanged -= new PropertyChangedEventHandler(this.OnDimensionlineColor1OptionChanged);
                    }
                    this.m_dimensionlineColor1Option = value;
                    if ((this.DimensionlineColor1Option != null))
                    {
                        this.DimensionlineColor1Option.PropertyChanged += new PropertyChangedEventHandler(this.OnDimensionlineColor1OptionChanged);
                    }
                    this.firePropertyChangedEvent("DimensionlineColor1Option");
                }
            }
        }
        private Option<Color> m_dimensionlineColor1Option;
        #endregion

        #region DimensionlineSizeScaleOption
        /// <summary>
        /// The string passed to firePropertyChangedEvent must equal the property name for bindings
        /// on this object to react to a replacement.
        /// </summary>
        public Option<double> DimensionlineSizeScaleOption
        {
            [DebuggerStepThrough]
            get { return m_dimensionlineSizeScaleOption; }
            internal set
            {
                if ((value != this.DimensionlineSizeScaleOption))
                {
                    if ((this.DimensionlineSizeScaleOption != null))
                    {
                        this.DimensionlineSizeScaleOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnDimensionlineSizeScaleOptionChanged);
                    }
                    this.m_dimensionlineSizeScaleOption = value;
                    if ((this.DimensionlineSizeScaleOption != null))
                    {
                        this.DimensionlineSizeScaleOption.PropertyChanged += new PropertyChangedEventHandler(this.OnDimensionlineSizeScaleOptionChanged);
                    }
                    this.firePropertyChangedEvent("DimensionlineSizeScaleOption");
                }
            }
        }
        private Option<double> m_dimensionlineSizeScaleOption;
        #endregion

        #region DistanceBetweenDimensionLinesOption
        /// <summary>
        /// Like every setter here it first runs inside the public constructor, when PropertyChanged
        /// still has no subscribers, so that first event reaches no one.
        /// </summary>
        public Option<double> DistanceBetweenDimensionLinesOption
        {
            [DebuggerStepThrough]
            get { return m_distanceBetweenDimensionLinesOption; }
            internal set
            {
                if ((value != this.DistanceBetweenDimensionLinesOption))
                {
                    if ((this.DistanceBetweenDimensionLinesOption != null))
                    {
                        this.DistanceBetweenDimensionLinesOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnDistanceBetweenDimensionLinesOptionChanged);
                    }
                    this.m_distanceBetweenDimensionLinesOption = value;
                    if ((this.DistanceBetweenDimensionLinesOption != null))
                    {
                        this.DistanceBetweenDimensionLinesOption.PropertyChanged += new PropertyChangedEventHandler(this.OnDistanceBetweenDimensionLinesOptionChanged);
                    }
                    this.firePropertyChangedEvent("DistanceBetweenDimensionLinesOption");
                }
            }
        }
        private Option<double> m_distanceBetweenDimensionLinesOption;
        #endregion

        #region DimensionlineThicknessOption
        /// <summary>
        /// Follows the same four steps; none of them checks the option's value, so any range rule
        /// for the thickness is left to the option or its users.
        /// </summary>
        public Option<double> DimensionlineThicknessOption
        {
            [DebuggerStepThrough]
            get { return m_dimensionlineThicknessOption; }
            internal set
            {
                if ((value != this.DimensionlineThicknessOption))
                {
                    if ((this.DimensionlineThicknessOption != null))
                    {
                        this.DimensionlineThicknessOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnDimensionlineThicknessOptionChanged);
                    }
                    this.m_dimensionlineThicknessOption = value;
                    if ((this.DimensionlineThicknessOption != null))
                    {
                        this.DimensionlineThicknessOption.PropertyChanged += new PropertyChangedEventHandler(this.OnDimensionlineThicknessOptionChanged);
                    }
                    this.firePropertyChangedEvent("DimensionlineThicknessOption");
                }
            }
        }
        private Option<double> m_dimensionlineThicknessOption;
        #endregion

        #region LoadColor1Option
        /// <summary>
        /// LoadColor1Option and LoadColor2Option are separate options with separate handlers, so
        /// replacing one never unhooks the other.
        /// </summary>
        public Option<Color> LoadColor1Option
        {
            [DebuggerStepThrough]
            get { return m_loadColor1Option; }
            internal set
            {
                if ((value != this.LoadColor1Option))
                {
                    if ((this.LoadColor1Option != null))
                    {
                        this.LoadColor1Option.PropertyChanged -= new PropertyChangedEventHandler(this.OnLoadColor1OptionChanged);
                    }
                    this.m_loadColor1Option = value;
                    if ((this.LoadColor1Option != null))
                    {
                        this.LoadColor1Option.PropertyChanged += new PropertyChangedEventHandler(this.OnLoadColor1OptionChanged);
                    }
                    this.firePropertyChangedEvent("LoadColor1Option");
                }
            }
        }
        private Option<Color> m_loadColor1Option;
        #endregion

        #region LoadColor2Option
        public Option<Color> LoadColor2Option
        {
            [DebuggerStepThrough]
            get { return m_loadColor2Option; }
            internal set
            {
                if ((value != this.LoadColor2Option))
                {
                    if ((this.LoadColor2Option != null))
                    {
                        this.LoadColor2Option.PropertyChanged -= new PropertyChangedEventHandler(this.OnLoadColor2OptionChanged);
                    }
                    this.m_loadColor2Option = value;
                    if ((this.LoadColor2Option != null))
                    {
                        this.LoadColor2Option.PropertyChanged += new PropertyChangedEventHandler(this.OnLoadColor2OptionChanged);
                    }
                    this.firePropertyChangedEvent("LoadColor2Option");
                }
            }
        }
        private Option<Color> m_loadColor2Option;
        #endregion

        #region RailColorOption
        /// <summary>
        /// Same pattern for the rail color, relayed through OnRailColorOptionChanged.
        /// </summary>
        public Option<Color> RailColorOption
        {
            [DebuggerStepThrough]
            get { return m_railColorOption; }
            internal set
            {
                if ((value != this.RailColorOption))
                {
                    if ((this.RailColorOption != null))
                    {
                        this.RailColorOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnRailColorOptionChanged);
                    }
                    this.m_railColorOption = value;
                    if ((this.RailColorOption != null))
                    {
                        this.RailColorOption.PropertyChanged += new PropertyChangedEventHandler(this.OnRailColorOptionChanged);
                    }
                    this.firePropertyChangedEvent("RailColorOption");
                }
            }
        }
        private Option<Color> m_railColorOption;
        #endregion

        #region SlabColorOption
        /// <summary>
        /// Same pattern for the slab color, relayed through OnSlabColorOptionChanged.
        /// </summary>
        public Option<Color> SlabColorOption
        {
            [DebuggerStepThrough]
            get { return m_slabColorOption; }
            internal set
            {
                if ((value != this.SlabColorOption))
                {
                    if ((this.SlabColorOption != null))
                    {
                        this.SlabColorOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnSlabColorOptionChanged);
                    }
                    this.m_slabColorOption = value;
                    if ((this.SlabColorOption != null))
                    {
                        this.SlabColorOption.PropertyChanged += new PropertyChangedEventHandler(this.OnSlabColorOptionChanged);
                    }
                    this.firePropertyChangedEvent("SlabColorOption");
                }
            }
        }
        private Option<Color> m_slabColorOption;
        #endregion

        #region LoadCorridorColorOption
        /// <summary>
        /// Same pattern; the event name on replacement is LoadCorridorColorOption.
        /// </summary>
        public Option<Color> LoadCorridorColorOption
        {
            [DebuggerStepThrough]
            get { return m_loadCorridorColorOption; }
            internal set
            {
                if ((value != this.LoadCorridorColorOption))
                {
                    if ((this.LoadCorridorColorOption != null))
                    {
                        this.LoadCorridorColorOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnLoadCorridorColorOptionChanged);
                    }
                    this.m_loadCorridorColorOption = value;
                    if ((this.LoadCorridorColorOption != null))
                    {
                        this.LoadCorridorColorOption.PropertyChanged += new PropertyChangedEventHandler(this.OnLoadCorridorColorOptionChanged);
                    }
                    this.firePropertyChangedEvent("LoadCorridorColorOption");
                }
            }
        }
        private Option<Color> m_loadCorridorColorOption;
        #endregion

        #region VirtualBoxColorOption
        /// <summary>
        /// Same as the other Color options; Clone copies it through its own Clone call.
        /// </summary>
        public Option<Color> VirtualBoxColorOption
        {
            [DebuggerStepThrough]
            get { return m_virtualBoxColorOption; }
            internal set
            {
                if ((value != this.VirtualBoxColorOption))
                {
                    if ((this.VirtualBoxColorOption != null))
                    {
                        this.VirtualBoxColorOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnVirtualBoxColorOptionChanged);
                    }
                    this.m_virtualBoxColorOption = value;
                    if ((this.VirtualBoxColorOption != null))
                    {
                        this.VirtualBoxColorOption.PropertyChanged += new PropertyChangedEventHandler(this.OnVirtualBoxColorOptionChanged);
                    }
                    this.firePropertyChangedEvent("VirtualBoxColorOption");
                }
            }
        }
        private Option<Color> m_virtualBoxColorOption;
        #endregion

        #region EditFontSizeOption
        /// <summary>
        /// Second int option; its setter follows the same order of unhook, assign, hook, notify.
        /// </summary>
        public Option<int> EditFontSizeOption
        {
            [DebuggerStepThrough]
            get { return m_editFontSizeOption; }
            internal set
            {
                if ((value != this.EditFontSizeOption))
                {
                    if ((this.EditFontSizeOption != null))
                    {
                        this.EditFontSizeOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnEditFontSizeOptionChanged);
                    }
                    this.m_editFontSizeOption = value;
                    if ((this.EditFontSizeOption != null))
                    {
                        this.EditFontSizeOption.PropertyChanged += new PropertyChangedEventHandler(this.OnEditFontSizeOptionChanged);
                    }
                    this.firePropertyChangedEvent("EditFontSizeOption");
                }
            }
        }
        private Option<int> m_editFontSizeOption;
        #endregion

        #region AnchorColorOption
        public Option<Color> AnchorColorOption
        {
            [DebuggerStepThrough]
            get { return m_anchorColorOption; }
            internal set
            {
                if ((value != this.AnchorColorOption))
                {
                    if ((this.AnchorColorOption != null))
                    {
                        this.AnchorColorOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnAnchorColorOptionChanged);
                    }
                    this.m_anchorColorOption = value;
                    if ((this.AnchorColorOption != null))
                    {
                        this.AnchorColorOption.PropertyChanged += new PropertyChangedEventHandler(this.OnAnchorColorOptionChanged);
                    }
                    this.firePropertyChangedEvent("AnchorColorOption");
                }
            }
        }
        private Option<Color> m_anchorColorOption;
        #endregion

        #region BoltColorOption
        public Option<Color> BoltColorOption
        {
            [DebuggerStepThrough]
            get { return m_boltColorOption; }
            internal set
            {
                if ((value != this.BoltColorOption))
                {
                    if ((this.BoltColorOption != null))
                    {
                        this.BoltColorOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnBoltColorOptionChanged);
                    }
                    this.m_boltColorOption = value;
                    if ((this.BoltColorOption != null))
                    {
                        this.BoltColorOption.PropertyChanged += new PropertyChangedEventHandler(this.OnBoltColorOptionChanged);
                    }
                    this.firePropertyChangedEvent("BoltColorOption");
                }
            }
        }
        private Option<Color> m_boltColorOption;
        #endregion

        #region DisplayUnitOption
        /// <summary>
        /// Only string-valued option in this class; callers reach it through
        /// IOptions3D.DisplayUnitOption as IOption&lt;string&gt;.
        /// </summary>
        public Option<string> DisplayUnitOption
        {
            [DebuggerStepThrough]
            get { return m_displayUnitOption; }
            internal set
            {
                if ((value != this.DisplayUnitOption))
                {
                    if ((this.DisplayUnitOption != null))
                    {
                        this.DisplayUnitOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnDisplayUnitOptionChanged);
                    }
                    this.m_displayUnitOption = value;
                    if ((this.DisplayUnitOption != null))
                    {
                        this.DisplayUnitOption.PropertyChanged += new PropertyChangedEventHandler(this.OnDisplayUnitOptionChanged);
                    }
                    this.firePropertyChangedEvent("DisplayUnitOption");
                }
            }
        }
        private Option<string> m_displayUnitOption;
        #endregion

        #region RendererType 
        public Option<int> RendererTypeOption
        {
            [DebuggerStepThrough]
            get { return m_RendererTypeOption; }
            internal set
            {
                // This setter and the next two compare against the backing field instead of the
                // property; since the getter only returns the field, the outcome is the same.
                if ((value != this.m_RendererTypeOption))
                {
                    if ((this.RendererTypeOption != null))
                    {
                        this.RendererTypeOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnRendererTypeOptionChanged);
                    }
                    this.m_RendererTypeOption = value;
                    if ((this.RendererTypeOption != null))
                    {
                        this.RendererTypeOption.PropertyChanged += new PropertyChangedEventHandler(this.OnRendererTypeOptionChanged);
                    }
                    this.firePropertyChangedEvent("RendererTypeOption");
                }
            }
        }
        private Option<int> m_RendererTypeOption;
        #endregion

        #region RendererType For Print
        public Option<int> RendererTypeForPrintOption
        {
            [DebuggerStepThrough]
            get { return m_RendererTypeForPrintOption; }
            internal set
            {
                // Same field-based comparison as RendererTypeOption, with its own handler and
                // event name.
                if ((value != this.m_RendererTypeForPrintOption))
                {
                    if ((this.RendererTypeForPrintOption != null))
                    {
                        this.RendererTypeForPrintOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnRendererTypeForPrintOptionChanged);
                    }
                    this.m_RendererTypeForPrintOption = value;
                    if ((this.RendererTypeForPrintOption != null))
                    {
                        this.RendererTypeForPrintOption.PropertyChanged += new PropertyChangedEventHandler(this.OnRendererTypeForPrintOptionChanged);
                    }
                    this.firePropertyChangedEvent("RendererTypeForPrintOption");
                }
            }
        }
        private Option<int> m_RendererTypeForPrintOption;
        #endregion

        #region Use2DInsteadOf3DWhenPrintingOption
        public Option<bool> Use2DInsteadOf3DWhenPrintingOption
        {
            [DebuggerStepThrough]
            get { return m_Use2DInsteadOf3DWhenPrintingOption; }
            internal set
            {
                // This setter also reads and writes the field for the unhook and hook steps, which
                // behaves the same as going through the getter.
                if ((value != this.m_Use2DInsteadOf3DWhenPrintingOption))
                {
                    if ((this.m_Use2DInsteadOf3DWhenPrintingOption != null))
                    {
                        this.m_Use2DInsteadOf3DWhenPrintingOption.PropertyChanged -= new PropertyChangedEventHandler(this.OnUse2DInsteadOf3DWhenPrintingOptionChanged);
                    }
                    this.m_Use2DInsteadOf3DWhenPrintingOption = value;
                    if ((this.m_Use2DInsteadOf3DWhenPrintingOption != null))
                    {
                        this.m_Use2DInsteadOf3DWhenPrintingOption.PropertyChanged += new PropertyChangedEventHandler(this.OnUse2DInsteadOf3DWhenPrintingOptionChanged);
                    }
                    this.firePropertyChangedEvent("Use2DInsteadOf3DWhenPrintingOption");
                }
            }
        }
        private Option<bool> m_Use2DInsteadOf3DWhenPrintingOption;
        #endregion

        /// <summary>
        /// Neither constructor sets this; Clone passes the same reference to the copy, so both
        /// objects share one service container.
        /// </summary>
        public IApplicationService ServiceContainer { get; set; }

        /// <summary>
        /// Resets the options in one pass without naming them, so a new public option property is
        /// included without changes here.
        /// </summary>
        public void SetDefault()
        {
            // GetType gives the runtime type, and GetProperties without flags returns only public
            // properties, so the private explicit interface members are skipped and each option is
            // reached once, AskForDirect3DLevel9_3 included.
            foreach (PropertyInfo p in this.GetType().GetProperties())
            {
                // GetValue with null index arguments fits these non-indexed properties; a public
                // indexer on this type would make the call throw.
                object value = p.GetValue(this, null);
                // Null values and values that are not IOption are skipped, ServiceContainer among
                // them unless its object is an IOption; each reset option may raise its own
                // PropertyChanged, which this object relays under the dotted name.
                if (value is IOption) (value as IOption).SetDefault();
            }
        }

        /// <summary>
        /// Builds a new object whose options are copies made by each option's Clone.
        /// ServiceContainer stays shared with this object, and AskForDirect3DLevel9_3 is carried over
        /// to the copy. Every option listed must be non-null, because Clone is called on each one.
        /// </summary>
        public Options3D Clone()
        {
            // Each option goes through its internal setter, so the copy hooks its own relay
            // handlers to the cloned options, and the copy starts with no PropertyChanged
            // subscribers, so the events raised here reach no one. AskForDirect3DLevel9_3 is
            // cloned only when it is an Option<bool>; any other IOption<bool> is shared by
            // reference.
            return
                new Options3D()
                {
                    AnchorColorOption = AnchorColorOption.Clone(),
                    BackgroundColorOption = BackgroundColorOption.Clone(),
                    BoltColorOption = BoltColorOption.Clone(),
                    DimensionlineColor1Option = DimensionlineColor1Option.Clone(),
                    DimensionlineSizeScaleOption = DimensionlineSizeScaleOption.Clone(),
                    DistanceBetweenDimensionLinesOption = DistanceBetweenDimensionLinesOption.Clone(),
                    DimensionlineThicknessOption = DimensionlineThicknessOption.Clone(),
                    DisplayUnitOption = DisplayUnitOption.Clone(),
                    EditFontSizeOption = EditFontSizeOption.Clone(),
                    LoadColor1Option = LoadColor1Option.Clone(),
                    LoadColor2Option = LoadColor2Option.Clone(),
                    LoadCorridorColorOption = LoadCorridorColorOption.Clone(),
                    RailColorOption = RailColorOption.Clone(),
                    ServiceContainer = ServiceContainer,
                    SlabColorOption = SlabColorOption.Clone(),
                    StandardEdgeXOption = StandardEdgeXOption.Clone(),
                    StandardEdgeYOption = StandardEdgeYOption.Clone(),
                    StandardEdgeZOption = StandardEdgeZOption.Clone(),
                    TriangleDegreeOption = TriangleDegreeOption.Clone(),
                    VirtualBoxColorOption = VirtualBoxColorOption.Clone(),
                    RendererTypeOption = this.RendererTypeOption.Clone(),
                    RendererTypeForPrintOption = this.RendererTypeForPrintOption.Clone(),
                    Use2DInsteadOf3DWhenPrintingOption = this.Use2DInsteadOf3DWhenPrintingOption.Clone(),
                    AskForDirect3DLevel9_3 = this.AskForDirect3DLevel9_3 is Option<bool> askOption ? askOption.Clone() : this.AskForDirect3DLevel9_3
                };
        }
        #endregion

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Raised both when an option is replaced, with the plain property name, and when an option
        /// reports a change, with the property name, a dot and the inner name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Passes this object as sender rather than the inner option, so listeners see Options3D as
        /// the source even for relayed changes.
        /// </summary>
        private void firePropertyChangedEvent(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised, which is the case
            // during construction and inside Clone's initializer.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Relays a change of the inner option: if it raises PropertyChanged with a name such as
        /// Value, this object raises StandardEdgeXOption.Value. A null inner name concatenates as
        /// empty, giving StandardEdgeXOption with a trailing dot.
        /// </summary>
        private void OnStandardEdgeXOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChangedEvent("StandardEdgeXOption." + e.PropertyName);
        }

		/// <summary>
		/// The sender is ignored; the prefix alone tells listeners which option changed, so it must
		/// stay equal to the property name.
		/// </summary>
		private void OnStandardEdgeYOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("StandardEdgeYOption." + e.PropertyName);
		}

		/// <summary>
		/// Prefix StandardEdgeZOption; an inner name of Value becomes StandardEdgeZOption.Value.
		/// </summary>
		private void OnStandardEdgeZOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("StandardEdgeZOption." + e.PropertyName);
		}

		/// <summary>
		/// Attached only while that option is the one held, since the setter removes this handler
		/// from a replaced option.
		/// </summary>
		private void OnTriangleDegreeOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("TriangleDegreeOption." + e.PropertyName);
		}

		/// <summary>
		/// A change inside the background color option surfaces as BackgroundColorOption plus the
		/// inner name.
		/// </summary>
		private void OnBackgroundColorOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("BackgroundColorOption." + e.PropertyName);
		}

		private void OnDimensionlineColor1OptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("DimensionlineColor1Option." + e.PropertyName);
		}

		/// <summary>
		/// Prefix matches the property name DimensionlineSizeScaleOption, letting listeners filter
		/// on that start.
		/// </summary>
		private void OnDimensionlineSizeScaleOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("DimensionlineSizeScaleOption." + e.PropertyName);
		}

		private void OnDistanceBetweenDimensionLinesOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("DistanceBetweenDimensionLinesOption." + e.PropertyName);
		}

		private void OnDimensionlineThicknessOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("DimensionlineThicknessOption." + e.PropertyName);
		}

		/// <summary>
		/// Handlers for the two load colors are distinct, so listeners can tell LoadColor1Option
		/// changes from LoadColor2Option changes.
		/// </summary>
		private void OnLoadColor1OptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("LoadColor1Option." + e.PropertyName);
		}

		private void OnLoadColor2OptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("LoadColor2Option." + e.PropertyName);
		}

		private void OnRailColorOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("RailColorOption." + e.PropertyName);
		}

		private void OnSlabColorOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("SlabColorOption." + e.PropertyName);
		}

		private void OnLoadCorridorColorOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("LoadCorridorColorOption." + e.PropertyName);
		}

		/// <summary>
		/// Relays under the prefix VirtualBoxColorOption.
		/// </summary>
		private void OnVirtualBoxColorOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("VirtualBoxColorOption." + e.PropertyName);
		}

		private void OnEditFontSizeOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("EditFontSizeOption." + e.PropertyName);
		}

		private void OnAnchorColorOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("AnchorColorOption." + e.PropertyName);
		}

		private void OnBoltColorOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("BoltColorOption." + e.PropertyName);
		}

		/// <summary>
		/// A change inside the unit option surfaces as DisplayUnitOption plus the inner name.
		/// </summary>
		private void OnDisplayUnitOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("DisplayUnitOption." + e.PropertyName);
		}

		/// <summary>
		/// Prefix uses the property name RendererTypeOption, not the dictionary key
		/// Options3D.RendererType nor the interface member name RendererType.
		/// </summary>
		private void OnRendererTypeOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("RendererTypeOption." + e.PropertyName);
		}

		/// <summary>
		/// Likewise the prefix is RendererTypeForPrintOption, not the key or interface name
		/// RendererTypeForPrint.
		/// </summary>
		private void OnRendererTypeForPrintOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			this.firePropertyChangedEvent("RendererTypeForPrintOption." + e.PropertyName);
		}

        /// <summary>
        /// Last relay; its prefix keeps the Option suffix that the dictionary key and interface
        /// member drop.
        /// </summary>
        private void OnUse2DInsteadOf3DWhenPrintingOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChangedEvent("Use2DInsteadOf3DWhenPrintingOption." + e.PropertyName);
        }

        #endregion
    }
}
