/*
 * Collects the geometry of a bracket as a set of input fields, each with a header made from a
 * resource text, the linear unit and a symbol pair. The constructor creates one input per measure
 * and then registers bindings in m_bindings. Values flow one way from the Geometry object into
 * each field's Content.Model, except the bolt count, which is bound both ways. The shared Digits,
 * LinearUnit and LinearFormat values fan out to each measurement field, and IsVisible follows
 * whether Geometry is null. Every setter raises its PropertyChanged event only when the stored
 * value actually changes, using cached event args.
 */
namespace VALDEZO.ViewModel.Input
{
    using global::FentaVan.Extensions;
    using global::VALDEZO.Contracts;
    using global::VALDEZO.Services;
    using global::VALDEZO.Windows.Commands;
    using global::VALDEZO.ViewModel.Resources;
    using System;
    using SellaVia.Measurement;
    using SellaVia.WPF.Controlls;
    using SellaVia.Common;
    using System.ComponentModel;
    using System.Linq.Expressions;

    /// <summary>
    /// Wraps an IBracketGeometryNeutral for display and adds the unit, format and precision shared
    /// by all length and distance inputs.
    /// </summary>
    public class BracketGeometryViewModel : AbstractBindableViewModel
    {
        #region Constructor
        /// <summary>
        /// The order matters here: all input view models are created before any binding is
        /// registered, because the binding target expressions reach into FrontProtrusion.Content,
        /// Length.Unit and so on. LinearUnit is assigned only at the end, once the unit bindings
        /// exist.
        /// </summary>
        public BracketGeometryViewModel()
        {
            // Created once and held in a readonly field; FocusCommandProvider only ever returns
            // this instance.
            m_focusCommandProvider = new FocusServiceCommandProvider();
            Header = BracketResource.Geometry;
            // Each measurement input gets the same kind of header: resource text, LinearUnit, then
            // a symbol and an optional second string, here "a" with none. At this point LinearUnit
            // has not been assigned yet, so the value passed is the field's default.
            FrontProtrusion = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.FrontProtrusion,
                LinearUnit, "a"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Length
                }
            };

            // Same pattern as FrontProtrusion, with "L" and "br" as the symbol pair; Height and
            // Width reuse "br" with a different first symbol.
            Length = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.BracketLength,
                LinearUnit, "L", "br"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Length
                }
            };

            Height = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.BracketHeight,
                LinearUnit, "h", "br"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Length
                }
            };

            // Shares the symbol "a" with FrontProtrusion; only the second string "ch,y" sets the
            // two headers apart.
            DistanceBracketTopChannel = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.DistanceBracketTopChannel,
                LinearUnit, "a", "ch,y"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Length
                }
            };

            Width = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.BracketWidth,
                LinearUnit, "w", "br"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Length
                }
            };

            // WebSpacing and Thickness pass only a symbol, like FrontProtrusion, and are typed as
            // lengths.
            WebSpacing = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.WebSpacing,
                LinearUnit, "e"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Length
                }
            };

            Thickness = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.BracketThickness,
                LinearUnit, "t"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Length
                }
            };

            // zFy and zFx use the same resource text, so in their headers only the second string,
            // "Fy" or "Fx", tells them apart. Unlike the sizes above they are typed as Distance,
            // not Length.
            zFy = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.LoadingPointFromBottom,
                LinearUnit, "z", "Fy"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Distance
                }
            };

            zFx = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.LoadingPointFromBottom,
                LinearUnit, "z", "Fx"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Distance
                }
            };

            // The bolt count is a plain int input with string.Empty in place of a unit and no
            // MeasurementViewModel. Because of this it takes no part in the Digits, unit and
            // format bindings below.
            NumberOfBolts = new InputViewModel<HeaderViewModel, int>
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.NoOfTBolts, string.Empty),
            };

            // Typed as a Length like the other size inputs, with the single symbol "s".
            BoltSpacing = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.TBoltSpacing,
                LinearUnit, "s"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Length
                }
            };

            // DistanceBracketTopLoad and DistanceConcreteSurfaceLoad both use symbol "a". They are
            // told apart by "L,y" and "L,z", and both are typed as Distance.
            DistanceBracketTopLoad = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.DistanceBracketTopLoad,
                LinearUnit, "a", "L,y"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Distance
                }
            };

            DistanceConcreteSurfaceLoad = new InputMeasurementViewModel
            {
                Header = ViewModelFactory.CreateHeader(BracketResource.DistanceConcreteSurfaceLoad,
                LinearUnit, "a", "L,z"),
                Content = new MeasurementViewModel
                {
                    ValueType = ValueTypeOf.Distance
                }
            };

            // IsVisible is derived, not stored: the converter g => g != null makes the panel
            // visible only while a Geometry is assigned. ForceTargetUpdate is called straight away
            // so that the initial null Geometry is reflected before any change occurs.
            m_bindings.AddOneWay(() => Geometry, () => IsVisible, g => g != null, false).ForceTargetUpdate();

            // Geometry values go one way into each field's Content.Model. Through these bindings,
            // nothing typed into a measurement field is written back to Geometry.
            m_bindings.AddOneWay(() => Geometry.FrontProtrusion, () => FrontProtrusion.Content.Model);
            m_bindings.AddOneWay(() => Geometry.Length, () => Length.Content.Model);
            m_bindings.AddOneWay(() => Geometry.Height, () => Height.Content.Model);
            m_bindings.AddOneWay(() => Geometry.DistanceBracketTopChannel, () => DistanceBracketTopChannel.Content.Model);
            m_bindings.AddOneWay(() => Geometry.Width, () => Width.Content.Model);
            m_bindings.AddOneWay(() => Geometry.WebSpacing, () => WebSpacing.Content.Model);
            m_bindings.AddOneWay(() => Geometry.Thickness, () => Thickness.Content.Model);
            m_bindings.AddOneWay(() => Geometry.zFy, () => zFy.Content.Model);
            m_bindings.AddOneWay(() => Geometry.zFx, () => zFx.Content.Model);
            // The only two-way binding. It targets NumberOfBolts.Content directly, an int, instead
            // of a Content.Model, so an edited bolt count is written back to
            // Geometry.NumberOfBolts.
            m_bindings.AddTwoWay(() => Geometry.NumberOfBolts, () => NumberOfBolts.Content);
            m_bindings.AddOneWay(() => Geometry.BoltSpacing, () => BoltSpacing.Content.Model);
            m_bindings.AddOneWay(() => Geometry.DistanceBracketTopLoad, () => DistanceBracketTopLoad.Content.Model);
            // Twelve measurement inputs are bound here. A new measurement input needs a line here
            // and one in each of the three fan-out groups below, or it will not show the shared
            // precision, unit or format.
            m_bindings.AddOneWay(() => Geometry.DistanceConcreteSurfaceLoad, () => DistanceConcreteSurfaceLoad.Content.Model);
            
            // One Digits value drives the precision of all twelve measurement fields. A null
            // Digits is passed through as is.
            m_bindings.AddOneWay(() => Digits, () => FrontProtrusion.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => Length.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => Height.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => DistanceBracketTopChannel.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => Width.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => WebSpacing.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => Thickness.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => zFy.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => zFx.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => BoltSpacing.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => DistanceBracketTopLoad.Content.Digits);
            m_bindings.AddOneWay(() => Digits, () => DistanceConcreteSurfaceLoad.Content.Digits);

            // The unit is bound to the input's own Unit, not to its Content. This is what finally
            // puts LinearUnit on each field after the headers were built without it.
            m_bindings.AddOneWay(() => LinearUnit, () => FrontProtrusion.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => Length.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => Height.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => DistanceBracketTopChannel.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => Width.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => WebSpacing.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => Thickness.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => zFy.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => zFx.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => BoltSpacing.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => DistanceBracketTopLoad.Unit);
            m_bindings.AddOneWay(() => LinearUnit, () => DistanceConcreteSurfaceLoad.Unit);

            // The shared number format goes to each field's Content.NumberFormat, next to Digits.
            m_bindings.AddOneWay(() => LinearFormat, () => FrontProtrusion.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => Length.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => Height.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => DistanceBracketTopChannel.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => Width.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => WebSpacing.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => Thickness.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => zFy.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => zFx.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => BoltSpacing.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => DistanceBracketTopLoad.Content.NumberFormat);
            m_bindings.AddOneWay(() => LinearFormat, () => DistanceConcreteSurfaceLoad.Content.NumberFormat);

            // Millimetres are the default unit. The assignment runs after the unit bindings exist,
            // so it reaches the inputs through them.
            LinearUnit = Linear.mm;
        }
        #endregion
        #region Members
        /// <summary>
        /// The event args are built once per type from a property-selector expression and reused on
        /// every notification, so each setter allocates nothing when it fires. Because the name
        /// comes from the selector, renaming a property keeps its args in step.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_headerArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.Header);
        private static readonly PropertyChangedEventArgs m_linearUnitArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.LinearUnit);
        private static readonly PropertyChangedEventArgs m_linearFormatArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.LinearFormat);
        private static readonly PropertyChangedEventArgs m_geometryArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.Geometry);
        private static readonly PropertyChangedEventArgs m_digitsArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.Digits);
        private static readonly PropertyChangedEventArgs m_frontProtrusionArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.FrontProtrusion);
        /// <summary>
        /// Backs the Length setter; apart from its name it follows the same pattern as its
        /// neighbours.
        /// </summary>
        private static readonly PropertyChangedEventArgs lengthArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.Length);
        private static readonly PropertyChangedEventArgs m_heightArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.Height);
        private static readonly PropertyChangedEventArgs m_distanceBracketTopChannelArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.DistanceBracketTopChannel);
        private static readonly PropertyChangedEventArgs m_widthArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.Width);
        private static readonly PropertyChangedEventArgs m_webSpacingArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.WebSpacing);
        private static readonly PropertyChangedEventArgs m_thicknessArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.Thickness);
        private static readonly PropertyChangedEventArgs m_zFyArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.zFy);
        private static readonly PropertyChangedEventArgs m_zFxArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.zFx);
        private static readonly PropertyChangedEventArgs m_numberOfBoltsArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.NumberOfBolts);
        private static readonly PropertyChangedEventArgs m_boltSpacingArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.BoltSpacing);
        private static readonly PropertyChangedEventArgs m_distanceBracketTopLoadArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.DistanceBracketTopLoad);
        private static readonly PropertyChangedEventArgs m_distanceConcreteSurfaceLoadArgs = EventExtensions.CreatePropertyChangedArgs<BracketGeometryViewModel>(o => o.DistanceConcreteSurfaceLoad);

        /// <summary>
        /// Backing fields for the bindable properties; each one is written only through its setter
        /// so that the change event fires.
        /// </summary>
        private string m_header;
        private MeasurementUnit<Linear> m_linearUnit;
        private string m_linearFormat;
        /// <summary>
        /// Null until a caller assigns a geometry; while it is null, IsVisible is false through the
        /// converter set up in the constructor.
        /// </summary>
        private IBracketGeometryNeutral m_geometry;
        /// <summary>
        /// Nullable so that "no fixed precision" can be expressed; the value is handed unchanged to
        /// each measurement field.
        /// </summary>
        private int? m_digits;
        private readonly FocusServiceCommandProvider m_focusCommandProvider;
        private InputMeasurementViewModel m_frontProtrusion;
        private InputMeasurementViewModel m_length;
        private InputMeasurementViewModel m_height;
        private InputMeasurementViewModel m_distanceBracketTopChannel;
        private InputMeasurementViewModel m_width;
        private InputMeasurementViewModel m_webSpacing;
        private InputMeasurementViewModel m_thickness;
        private InputMeasurementViewModel m_zFy;
        private InputMeasurementViewModel m_zFx;
        private InputViewModel<HeaderViewModel, int> m_numberOfBolts;
        private InputMeasurementViewModel m_boltSpacing;
        private InputMeasurementViewModel m_distanceBracketTopLoad;
        private InputMeasurementViewModel m_distanceConcreteSurfaceLoad;
        #endregion
        #region Properties
        /// <summary>
        /// Nothing is stored here: each read asks ApplicationServices for the
        /// VALDEZO.Contracts.IViewController service. The getter is virtual, so a derived type can
        /// supply another controller.
        /// </summary>
        public virtual global::SellaVia.Common.IViewController ViewController
        {
            get
            {
                return ApplicationServices.getService<global::VALDEZO.Contracts.IViewController>();
            }
            protected set
            {
            }
        }
        /// <summary>
        /// string.Equals is an ordinal comparison, so a header differing only in case still raises
        /// the event, while assigning an equal string does not.
        /// </summary>
        public string Header
        {
            get
            {
                return m_header;
            }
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
        /// Compared by reference: assigning the same unit instance again raises nothing, but a
        /// different instance that represents the same unit still fires the event and passes
        /// through the unit bindings.
        /// </summary>
        public MeasurementUnit<Linear> LinearUnit
        {
            get
            {
                return m_linearUnit;
            }
            set
            {
                if (!ReferenceEquals(m_linearUnit, value))
                {
                    m_linearUnit = value;
                    firePropertyChangedEvent(m_linearUnitArgs);
                }
            }
        }
        /// <summary>
        /// Compared like Header; an equal format string raises no event and is not passed on again.
        /// </summary>
        public string LinearFormat
        {
            get
            {
                return m_linearFormat;
            }
            set
            {
                if (!string.Equals(m_linearFormat, value))
                {
                    m_linearFormat = value;
                    firePropertyChangedEvent(m_linearFormatArgs);
                }
            }
        }
        /// <summary>
        /// object.Equals on the boxed nullable treats null and null as equal and, for example, 2
        /// and 2 as equal. Only a real change such as 2 to 3, or null to 2, fires and reaches the
        /// fields.
        /// </summary>
        public int? Digits
        {
            get
            {
                return m_digits;
            }
            set
            {
                if (!object.Equals(m_digits, value))
                {
                    m_digits = value;
                    firePropertyChangedEvent(m_digitsArgs);
                }
            }
        }

        /// <summary>
        /// Read-only; it returns the provider made in the constructor for the view to use.
        /// </summary>
        public FocusServiceCommandProvider FocusCommandProvider
        {
            get
            {
                return m_focusCommandProvider;
            }
        }
        /// <summary>
        /// Compared by reference, so assigning the same geometry object again raises no event. A
        /// change of instance, including to or from null, drives the one-way value bindings and
        /// IsVisible.
        /// </summary>
        public IBracketGeometryNeutral Geometry
        {
            get
            {
                return m_geometry;
            }
            set
            {
                if (!ReferenceEquals(m_geometry, value))
                {
                    m_geometry = value;
                    firePropertyChangedEvent(m_geometryArgs);
                }
            }
        }

        /// <summary>
        /// The constructor assigns all the input properties below. Each one raises its event only
        /// when a different instance is assigned, in the same reference-comparison pattern.
        /// </summary>
        public InputMeasurementViewModel FrontProtrusion
        {
            get
            {
                return m_frontProtrusion;
            }
            set
            {
                if (!ReferenceEquals(m_frontProtrusion, value))
                {
                    m_frontProtrusion = value;
                    firePropertyChangedEvent(m_frontProtrusionArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as FrontProtrusion.
        /// </summary>
        public InputMeasurementViewModel Length
        {
            get
            {
                return m_length;
            }
            set
            {
                if (!ReferenceEquals(m_length, value))
                {
                    m_length = value;
                    firePropertyChangedEvent(lengthArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as FrontProtrusion.
        /// </summary>
        public InputMeasurementViewModel Height
        {
            get
            {
                return m_height;
            }
            set
            {
                if (!ReferenceEquals(m_height, value))
                {
                    m_height = value;
                    firePropertyChangedEvent(m_heightArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as FrontProtrusion.
        /// </summary>
        public InputMeasurementViewModel DistanceBracketTopChannel
        {
            get
            {
                return m_distanceBracketTopChannel;
            }
            set
            {
                if (!ReferenceEquals(m_distanceBracketTopChannel, value))
                {
                    m_distanceBracketTopChannel = value;
                    firePropertyChangedEvent(m_distanceBracketTopChannelArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as FrontProtrusion.
        /// </summary>
        public InputMeasurementViewModel Width
        {
            get
            {
                return m_width;
            }
            set
            {
                if (!ReferenceEquals(m_width, value))
                {
                    m_width = value;
                    firePropertyChangedEvent(m_widthArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as FrontProtrusion.
        /// </summary>
        public InputMeasurementViewModel WebSpacing
        {
            get
            {
                return m_webSpacing;
            }
            set
            {
                if (!ReferenceEquals(m_webSpacing, value))
                {
                    m_webSpacing = value;
                    firePropertyChangedEvent(m_webSpacingArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as FrontProtrusion.
        /// </summary>
        public InputMeasurementViewModel Thickness
        {
            get
            {
                return m_thickness;
            }
            set
            {
                if (!ReferenceEquals(m_thickness, value))
                {
                    m_thickness = value;
                    firePropertyChangedEvent(m_thicknessArgs);
                }
            }
        }

        /// <summary>
        /// Holds the Fy input; its header differs from zFx only by the second string passed to
        /// CreateHeader.
        /// </summary>
        public InputMeasurementViewModel zFy
        {
            get
            {
                return m_zFy;
            }
            set
            {
                if (!ReferenceEquals(m_zFy, value))
                {
                    m_zFy = value;
                    firePropertyChangedEvent(m_zFyArgs);
                }
            }
        }

        /// <summary>
        /// Holds the Fx input; same pattern as zFy.
        /// </summary>
        public InputMeasurementViewModel zFx
        {
            get
            {
                return m_zFx;
            }
            set
            {
                if (!ReferenceEquals(m_zFx, value))
                {
                    m_zFx = value;
                    firePropertyChangedEvent(m_zFxArgs);
                }
            }
        }

        /// <summary>
        /// Unlike its neighbours this is an int input, reached by the constructor's two-way binding
        /// through its Content.
        /// </summary>
        public InputViewModel<HeaderViewModel, int> NumberOfBolts
        {
            get
            {
                return m_numberOfBolts;
            }
            set
            {
                if (!ReferenceEquals(m_numberOfBolts, value))
                {
                    m_numberOfBolts = value;
                    firePropertyChangedEvent(m_numberOfBoltsArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as FrontProtrusion.
        /// </summary>
        public InputMeasurementViewModel BoltSpacing
        {
            get
            {
                return m_boltSpacing;
            }
            set
            {
                if (!ReferenceEquals(m_boltSpacing, value))
                {
                    m_boltSpacing = value;
                    firePropertyChangedEvent(m_boltSpacingArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as FrontProtrusion.
        /// </summary>
        public InputMeasurementViewModel DistanceBracketTopLoad
        {
            get
            {
                return m_distanceBracketTopLoad;
            }
            set
            {
                if (!ReferenceEquals(m_distanceBracketTopLoad, value))
                {
                    m_distanceBracketTopLoad = value;
                    firePropertyChangedEvent(m_distanceBracketTopLoadArgs);
                }
            }
        }

        /// <summary>
        /// The last of the twelve measurement inputs, bound to Digits, LinearUnit and LinearFormat
        /// like the others.
        /// </summary>
        public InputMeasurementViewModel DistanceConcreteSurfaceLoad
        {
            get
            {
                return m_distanceConcreteSurfaceLoad;
            }
            set
            {
                if (!ReferenceEquals(m_distanceConcreteSurfaceLoad, value))
                {
                    m_distanceConcreteSurfaceLoad = value;
                    firePropertyChangedEvent(m_distanceConcreteSurfaceLoadArgs);
                }
            }
        }
        #endregion
    }
}
