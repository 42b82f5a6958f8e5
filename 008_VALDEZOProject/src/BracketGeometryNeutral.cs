/*
 * Holds a bracket's linear dimensions as unit-aware measurement objects, adding eight to the ones
 * the base class supplies, and keeps change notification flowing from each object up to this one.
 * Every setter moves the event subscriptions from the old measurement object to the new one and
 * raises changing and changed events around that swap. The nested handlers forward value changes
 * made inside a measurement object. The same set of values is written to and read from a Geometry
 * XML fragment in millimetres, copied by Clone into fresh measurement objects, and re-wired to the
 * nested handlers after deserialization.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using SellaVia;

using System.Runtime.Serialization;
using VALDEZO.Contracts;
using FentaVan.DataModel;
using FentaVan.Extensions;
using SellaVia.Data;
using SellaVia.Measurement;

namespace VALDEZO.Project
{
    /// <summary>
    /// The expandable converter lets a property grid show this object's members as expandable
    /// nodes.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    class BracketGeometryNeutral : AbstractBracketGeometry, IBracketGeometryNeutral, IDataXMLValues, ICloneable
    {
        #region Neutral
        /// <summary>
        /// Creates the eight measurement objects through their setters, so each one is hooked to
        /// the nested-change handlers before any value is set, then fills in millimetre defaults.
        /// </summary>
        public BracketGeometryNeutral()
        {
            // Assigning through the property rather than the field is what subscribes
            // OnNestedPropertyChanging and OnNestedPropertyChanged; each assignment here also
            // raises PropertyChanging and PropertyChanged.
            DistanceBracketTopChannel = new MeasurementProperty<Linear>("ValueSI");
            WebSpacing = new MeasurementProperty<Linear>("ValueSI");
            DistanceBracketTopLoad = new MeasurementProperty<Linear>("ValueSI");
            DistanceConcreteSurfaceLoad = new MeasurementProperty<Linear>("ValueSI");
            FrontProtrusion = new MeasurementProperty<Linear>("ValueSI");
            Length = new MeasurementProperty<Linear>("ValueSI");
            // zFy and zFx get no default below, so they keep whatever value a new
            // MeasurementProperty starts with.
            zFy = new MeasurementProperty<Linear>("ValueSI");
            zFx = new MeasurementProperty<Linear>("ValueSI");

            // Defaults are set in millimetres through the unit indexer: a 250 mm long bracket with
            // a 50 mm front protrusion, an 80 mm web spacing and three 75 mm distances. The
            // objects are already subscribed, so these writes go through the nested handlers as
            // well.
            FrontProtrusion[Linear.mm] = 50;
            Length[Linear.mm] = 250;
            // Height belongs to the base class, whose constructor runs first; this line relies on
            // it having created Height already, otherwise the indexer access throws
            // NullReferenceException.
            Height[Linear.mm] = 35;
            DistanceBracketTopChannel[Linear.mm] = 75;
            WebSpacing[Linear.mm] = 80;
            DistanceBracketTopLoad[Linear.mm] = 75;
            DistanceConcreteSurfaceLoad[Linear.mm] = 75;
        }

        #region IBracketGeometryFrontEnd

        /// <summary>
        /// The explicit interface members return the same instances as the public properties, typed
        /// as IMeasurementProperty&lt;Linear&gt;. Callers holding the interface can reach and edit
        /// the live objects but have no setter to replace them.
        /// </summary>
        IMeasurementProperty<Linear> IBracketGeometryFrontEnd.DistanceBracketTopChannel
        { get { return DistanceBracketTopChannel; } }
        IMeasurementProperty<Linear> IBracketGeometryFrontEnd.WebSpacing
        { get { return WebSpacing; } }
        IMeasurementProperty<Linear> IBracketGeometryFrontEnd.DistanceBracketTopLoad
        { get { return DistanceBracketTopLoad; } }
        IMeasurementProperty<Linear> IBracketGeometryFrontEnd.DistanceConcreteSurfaceLoad
        { get { return DistanceConcreteSurfaceLoad; } }

        #endregion

        #region IBracketGeometryUpstand

        /// <summary>
        /// The upstand view works the same way: FrontProtrusion, Length, zFy and zFx come back as
        /// the live objects, so value edits made through this interface reach this bracket's
        /// listeners through the nested handlers.
        /// </summary>
        IMeasurementProperty<Linear> IBracketGeometryUpstand.FrontProtrusion
        { get { return FrontProtrusion; } }
        IMeasurementProperty<Linear> IBracketGeometryUpstand.Length
        { get { return Length; } }
        IMeasurementProperty<Linear> IBracketGeometryUpstand.zFy
        { get { return zFy; } }
        IMeasurementProperty<Linear> IBracketGeometryUpstand.zFx
        { get { return zFx; } }

        #endregion


        #endregion

        #region DistanceBracketTopChannel
        /// <summary>
        /// Built once per type from a lambda that names the property, and reused on every
        /// notification of DistanceBracketTopChannel instead of allocating new arguments per
        /// change.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_distanceBracketTopChannelArgs
            = EventExtensions.CreatePropertyChangedArgs<BracketGeometryNeutral>(o => o.DistanceBracketTopChannel);
        private static readonly PropertyChangingEventArgs m_distanceBracketTopChannelChangingArgs
            = EventExtensions.CreatePropertyChangingArgs<BracketGeometryNeutral>(o => o.DistanceBracketTopChannel);

        /// <summary>
        /// Backing field. The constructor installs an instance, and GetXMLValues, SetXMLValues and
        /// Clone all index it without a null check.
        /// </summary>
        private MeasurementProperty<Linear> m_distanceBracketTopChannel;
        public MeasurementProperty<Linear> DistanceBracketTopChannel
        {
            get { return m_distanceBracketTopChannel; }
            set
            {
                // Reassigning the same instance does nothing: no events fire and the handlers are
                // not added a second time. A second subscription would forward each nested change
                // twice.
                if (!ReferenceEquals(m_distanceBracketTopChannel, value))
                {
                    // Changing is raised before anything is swapped, so listeners can still read
                    // the old instance through the getter.
                    firePropertyChanging(m_distanceBracketTopChannelChangingArgs);
                    // Detaching stops the old object from forwarding its later changes into this
                    // bracket. Without this step, the old object's event list would also keep this
                    // bracket reachable.
                    if (m_distanceBracketTopChannel != null)
                    {
                        m_distanceBracketTopChannel.PropertyChanging -= OnNestedPropertyChanging;
                        m_distanceBracketTopChannel.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_distanceBracketTopChannel = value;
                    // A null value is accepted and simply left without subscriptions.
                    if (m_distanceBracketTopChannel != null)
                    {
                        m_distanceBracketTopChannel.PropertyChanging += OnNestedPropertyChanging;
                        m_distanceBracketTopChannel.PropertyChanged += OnNestedPropertyChanged;
                    }
                    // Changed is raised only after the new object is subscribed, so a handler
                    // reacting to it sees a fully wired property.
                    firePropertyChanged(m_distanceBracketTopChannelArgs);
                }
            }
        }
        #endregion

        #region WebSpacing
        /// <summary>
        /// WebSpacing follows the same swap-and-notify sequence; its value is saved and loaded
        /// through the WebSpacing element, with a default of 80 mm.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_webSpacingArgs
            = EventExtensions.CreatePropertyChangedArgs<BracketGeometryNeutral>(o => o.WebSpacing);
        private static readonly PropertyChangingEventArgs m_webSpacingChangingArgs
            = EventExtensions.CreatePropertyChangingArgs<BracketGeometryNeutral>(o => o.WebSpacing);

        private MeasurementProperty<Linear> m_webSpacing;
        public MeasurementProperty<Linear> WebSpacing
        {
            get { return m_webSpacing; }
            set
            {
                if (!ReferenceEquals(m_webSpacing, value))
                {
                    firePropertyChanging(m_webSpacingChangingArgs);
                    if (m_webSpacing != null)
                    {
                        m_webSpacing.PropertyChanging -= OnNestedPropertyChanging;
                        m_webSpacing.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_webSpacing = value;
                    if (m_webSpacing != null)
                    {
                        m_webSpacing.PropertyChanging += OnNestedPropertyChanging;
                        m_webSpacing.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_webSpacingArgs);
                }
            }
        }
        #endregion

        #region DistanceBracketTopLoad
        /// <summary>
        /// Same sequence for DistanceBracketTopLoad, which is saved under its own name and defaults
        /// to 75 mm.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_distanceBracketTopLoadArgs
            = EventExtensions.CreatePropertyChangedArgs<BracketGeometryNeutral>(o => o.DistanceBracketTopLoad);
        private static readonly PropertyChangingEventArgs m_distanceBracketTopLoadChangingArgs
            = EventExtensions.CreatePropertyChangingArgs<BracketGeometryNeutral>(o => o.DistanceBracketTopLoad);

        private MeasurementProperty<Linear> m_distanceBracketTopLoad;
        public MeasurementProperty<Linear> DistanceBracketTopLoad
        {
            get { return m_distanceBracketTopLoad; }
            set
            {
                if (!ReferenceEquals(m_distanceBracketTopLoad, value))
                {
                    firePropertyChanging(m_distanceBracketTopLoadChangingArgs);
                    if (m_distanceBracketTopLoad != null)
                    {
                        m_distanceBracketTopLoad.PropertyChanging -= OnNestedPropertyChanging;
                        m_distanceBracketTopLoad.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_distanceBracketTopLoad = value;
                    if (m_distanceBracketTopLoad != null)
                    {
                        m_distanceBracketTopLoad.PropertyChanging += OnNestedPropertyChanging;
                        m_distanceBracketTopLoad.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_distanceBracketTopLoadArgs);
                }
            }
        }
        #endregion

        #region DistanceConcreteSurfaceLoad
        /// <summary>
        /// Same sequence for DistanceConcreteSurfaceLoad, which is saved under its own name and
        /// defaults to 75 mm.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_distanceConcreteSurfaceLoadArgs
            = EventExtensions.CreatePropertyChangedArgs<BracketGeometryNeutral>(o => o.DistanceConcreteSurfaceLoad);
        private static readonly PropertyChangingEventArgs m_distanceConcreteSurfaceLoadChangingArgs
            = EventExtensions.CreatePropertyChangingArgs<BracketGeometryNeutral>(o => o.DistanceConcreteSurfaceLoad);

        private MeasurementProperty<Linear> m_distanceConcreteSurfaceLoad;
        public MeasurementProperty<Linear> DistanceConcreteSurfaceLoad
        {
            get { return m_distanceConcreteSurfaceLoad; }
            set
            {
                if (!ReferenceEquals(m_distanceConcreteSurfaceLoad, value))
                {
                    firePropertyChanging(m_distanceConcreteSurfaceLoadChangingArgs);
                    if (m_distanceConcreteSurfaceLoad != null)
                    {
                        m_distanceConcreteSurfaceLoad.PropertyChanging -= OnNestedPropertyChanging;
                        m_distanceConcreteSurfaceLoad.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_distanceConcreteSurfaceLoad = value;
                    if (m_distanceConcreteSurfaceLoad != null)
                    {
                        m_distanceConcreteSurfaceLoad.PropertyChanging += OnNestedPropertyChanging;
                        m_distanceConcreteSurfaceLoad.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_distanceConcreteSurfaceLoadArgs);
                }
            }
        }
        #endregion

        #region FrontProtrusion
        /// <summary>
        /// Same sequence for FrontProtrusion. Besides being saved directly, its value feeds the
        /// Length fallback in SetXMLValues.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_frontProtrusionArgs
            = EventExtensions.CreatePropertyChangedArgs<BracketGeometryNeutral>(o => o.FrontProtrusion);
        private static readonly PropertyChangingEventArgs m_frontProtrusionChangingArgs
            = EventExtensions.CreatePropertyChangingArgs<BracketGeometryNeutral>(o => o.FrontProtrusion);

        private MeasurementProperty<Linear> m_frontProtrusion;
        public MeasurementProperty<Linear> FrontProtrusion
        {
            get { return m_frontProtrusion; }
            set
            {
                if (!ReferenceEquals(m_frontProtrusion, value))
                {
                    firePropertyChanging(m_frontProtrusionChangingArgs);
                    if (m_frontProtrusion != null)
                    {
                        m_frontProtrusion.PropertyChanging -= OnNestedPropertyChanging;
                        m_frontProtrusion.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_frontProtrusion = value;
                    if (m_frontProtrusion != null)
                    {
                        m_frontProtrusion.PropertyChanging += OnNestedPropertyChanging;
                        m_frontProtrusion.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_frontProtrusionArgs);
                }
            }
        }
        #endregion
        
        #region Length
        /// <summary>
        /// Same sequence for Length, the one value that SetXMLValues may derive from other elements
        /// instead of reading it.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_lengthArgs
            = EventExtensions.CreatePropertyChangedArgs<BracketGeometryNeutral>(o => o.Length);
        private static readonly PropertyChangingEventArgs m_lengthChangingArgs
            = EventExtensions.CreatePropertyChangingArgs<BracketGeometryNeutral>(o => o.Length);

        private MeasurementProperty<Linear> m_length;
        public MeasurementProperty<Linear> Length
        {
            get { return m_length; }
            set
            {
                if (!ReferenceEquals(m_length, value))
                {
                    firePropertyChanging(m_lengthChangingArgs);
                    if (m_length != null)
                    {
                        m_length.PropertyChanging -= OnNestedPropertyChanging;
                        m_length.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_length = value;
                    if (m_length != null)
                    {
                        m_length.PropertyChanging += OnNestedPropertyChanging;
                        m_length.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_lengthArgs);
                }
            }
        }
        #endregion

        #region zFy
        /// <summary>
        /// Same sequence for zFy. In XML it is stored as LoadingPointFromBottomY rather than under
        /// its own name, and it has no constructor default.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_zFyArgs
            = EventExtensions.CreatePropertyChangedArgs<BracketGeometryNeutral>(o => o.zFy);
        private static readonly PropertyChangingEventArgs m_zFyChangingArgs
            = EventExtensions.CreatePropertyChangingArgs<BracketGeometryNeutral>(o => o.zFy);

        private MeasurementProperty<Linear> m_zFy;
        public MeasurementProperty<Linear> zFy
        {
            get { return m_zFy; }
            set
            {
                if (!ReferenceEquals(m_zFy, value))
                {
                    firePropertyChanging(m_zFyChangingArgs);
                    if (m_zFy != null)
                    {
                        m_zFy.PropertyChanging -= OnNestedPropertyChanging;
                        m_zFy.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_zFy = value;
                    if (m_zFy != null)
                    {
                        m_zFy.PropertyChanging += OnNestedPropertyChanging;
                        m_zFy.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_zFyArgs);
                }
            }
        }
        #endregion

        #region zFx
        /// <summary>
        /// Same sequence for zFx, which is stored in XML as LoadingPointFromBottomZ.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_zFxArgs
            = EventExtensions.CreatePropertyChangedArgs<BracketGeometryNeutral>(o => o.zFx);
        private static readonly PropertyChangingEventArgs m_zFxChangingArgs
            = EventExtensions.CreatePropertyChangingArgs<BracketGeometryNeutral>(o => o.zFx);

        private MeasurementProperty<Linear> m_zFx;
        public MeasurementProperty<Linear> zFx
        {
            get { return m_zFx; }
            set
            {
                if (!ReferenceEquals(m_zFx, value))
                {
                    firePropertyChanging(m_zFxChangingArgs);
                    if (m_zFx != null)
                    {
                        m_zFx.PropertyChanging -= OnNestedPropertyChanging;
                        m_zFx.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_zFx = value;
                    if (m_zFx != null)
                    {
                        m_zFx.PropertyChanging += OnNestedPropertyChanging;
                        m_zFx.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_zFxArgs);
                }
            }
        }
        #endregion

        #region IDataXMLValues
        /// <summary>
        /// Builds the Geometry fragment with one child per value: the five base-class values first,
        /// then the eight declared here. Lengths are converted to millimetres and formatted with up
        /// to six decimals and no trailing zeros, so 80 gives "80" and 12.3456789 gives
        /// "12.345679". This ToString overload uses the current culture, so the decimal separator
        /// follows it. Element names here must match the ones SetXMLValues looks up.
        /// </summary>
        public string GetXMLValues()
        {
            System.Text.StringBuilder values = new System.Text.StringBuilder();

            values.Append("<Geometry>");
            values.Append(XML.ValueString("Height", this.Height[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("Width", this.Width[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("Thickness", this.Thickness[Linear.mm].ToString("0.######")));
            // NumberOfBolts is not read through a unit indexer, so it is written with its plain
            // ToString and no format string.
            values.Append(XML.ValueString("NumberOfBolts", this.NumberOfBolts.ToString()));
            values.Append(XML.ValueString("BoltSpacing", this.BoltSpacing[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("DistanceBracketTopChannel", this.DistanceBracketTopChannel[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("WebSpacing", this.WebSpacing[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("DistanceBracketTopLoad", this.DistanceBracketTopLoad[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("DistanceConcreteSurfaceLoad", this.DistanceConcreteSurfaceLoad[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("FrontProtrusion", this.FrontProtrusion[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("Length", this.Length[Linear.mm].ToString("0.######")));
            // zFy and zFx are written under the LoadingPointFromBottomY and
            // LoadingPointFromBottomZ names. Renaming either one here without renaming it in
            // SetXMLValues would stop a saved value from being matched on reload.
            values.Append(XML.ValueString("LoadingPointFromBottomY", this.zFy[Linear.mm].ToString("0.######")));
            values.Append(XML.ValueString("LoadingPointFromBottomZ", this.zFx[Linear.mm].ToString("0.######")));
            values.Append("</Geometry>");

            return values.ToString();
        }

        /// <summary>
        /// Accepts either the Geometry element itself or a parent that has a direct Geometry child.
        /// A null node, or a parent with no such child, returns before any value is touched. Each
        /// value is then read from the value attribute of its named child, with the property's
        /// current value handed to GetAttributes as the third argument.
        /// </summary>
        public void SetXMLValues(System.Xml.XmlNode xmlNode)
        {
            if (xmlNode == default(System.Xml.XmlNode))
            {
                return;
            }
            // string.Equals here is ordinal and case-sensitive, so an element named "geometry" is
            // not treated as the Geometry element, and a Geometry child is searched for instead.
            if (!string.Equals(xmlNode.Name, "Geometry"))
            {
                // A bare name in SelectSingleNode matches direct children only, so a Geometry
                // element nested deeper is not found.
                xmlNode = xmlNode.SelectSingleNode("Geometry");
                if (xmlNode == default(System.Xml.XmlNode))
                {
                    return;
                }
            }

            // The base-class values are read first, in the order GetXMLValues writes them. Each
            // assignment goes through a unit indexer, so change events can arrive one value at a
            // time as the node is loaded.
            Height[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("Height"), "value", Height[Linear.mm]);
            Width[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("Width"), "value", Width[Linear.mm]);
            Thickness[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("Thickness"), "value", Thickness[Linear.mm]);
            // NumberOfBolts is assigned through its own property rather than a millimetre indexer.
            NumberOfBolts = XML.GetAttributes(xmlNode.SelectSingleNode("NumberOfBolts"), "value", NumberOfBolts);
            BoltSpacing[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("BoltSpacing"), "value", BoltSpacing[Linear.mm]);
            DistanceBracketTopChannel[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("DistanceBracketTopChannel"), "value", DistanceBracketTopChannel[Linear.mm]);
            WebSpacing[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("WebSpacing"), "value", WebSpacing[Linear.mm]);
            DistanceBracketTopLoad[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("DistanceBracketTopLoad"), "value", DistanceBracketTopLoad[Linear.mm]);
            DistanceConcreteSurfaceLoad[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("DistanceConcreteSurfaceLoad"), "value", DistanceConcreteSurfaceLoad[Linear.mm]);
            // FrontProtrusion must be read before Length, because the fallback below adds the
            // FrontProtrusion value just loaded, not the one held before this call.
            FrontProtrusion[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("FrontProtrusion"), "value", FrontProtrusion[Linear.mm]);
            var tmp = xmlNode.SelectSingleNode("Length");
            // A Length element, when present, is used directly; the Backend sum is tried only when
            // it is absent.
            if (tmp != null)
            {
                Length[Linear.mm] = XML.GetAttributes(tmp, "value", Length[Linear.mm]);
            }
            else
            {
                var Backend = xmlNode.SelectSingleNode("Backend");
                // Files written without a Length element store it as FrontProtrusion + Backend +
                // c11, where c11 is read from the Geometry element three levels above this node.
                // Example: 50 + 120 + 80 gives 330 mm. This walk assumes that nesting depth; if a
                // parent or element is missing, or there is no Backend element, Base stays null.
                var Base = Backend == null ? null : xmlNode.ParentNode?.ParentNode?.ParentNode?.SelectSingleNode("Geometry")?.SelectSingleNode("c11");
                // If either Backend or c11 cannot be found, Length keeps its previous value.
                if (Backend != null && Base != null)
                {
                    var __Backend = XML.GetAttributes(Backend, "value", double.NaN);
                    var __Base = XML.GetAttributes(Base, "value", double.NaN);
                    // The sum is assigned through the millimetre indexer, so the Backend and c11
                    // attributes are taken as millimetre values.
                    Length[Linear.mm] = FrontProtrusion[Linear.mm] + __Backend + __Base;
                }
            }
            // The loading points are read last, under the LoadingPointFromBottomY and
            // LoadingPointFromBottomZ names that GetXMLValues writes.
            zFy[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("LoadingPointFromBottomY"), "value", zFy[Linear.mm]);
            zFx[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("LoadingPointFromBottomZ"), "value", zFx[Linear.mm]);
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// The ICloneable path returns the strongly typed Clone, so both paths produce the same
        /// copy.
        /// </summary>
        object ICloneable.Clone() { return Clone(); }
        #endregion

        #region Helpers
        /// <summary>
        /// Every setter and OnDeserialized subscribe these two handlers to the measurement objects.
        /// They pass the inner sender and event arguments to NestedPropertyChangedForwarder,
        /// together with this object and its own firePropertyChanging or firePropertyChanged.
        /// </summary>
        private void OnNestedPropertyChanging(object sender, PropertyChangingEventArgs args)
        { NestedPropertyChangedForwarder.ConcatPropertyChanging(this, firePropertyChanging, sender, args); }
        private void OnNestedPropertyChanged(object sender, PropertyChangedEventArgs args)
        { NestedPropertyChangedForwarder.ConcatPropertyChanged(this, firePropertyChanged, sender, args); }
        #endregion
        #region Deserialization
        /// <summary>
        /// Field-based runtime deserialization restores fields without running the constructor or
        /// the property setters, so the subscriptions those make are absent afterwards. This method
        /// re-attaches both handlers to the twelve measurement objects, including the four that
        /// come from the base class, and skips any that are null.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (Height != null)
            { Height.PropertyChanging += OnNestedPropertyChanging; Height.PropertyChanged += OnNestedPropertyChanged; }
            if (Width != null)
            { Width.PropertyChanging += OnNestedPropertyChanging; Width.PropertyChanged += OnNestedPropertyChanged; }
            if (Thickness != null)
            { Thickness.PropertyChanging += OnNestedPropertyChanging; Thickness.PropertyChanged += OnNestedPropertyChanged; }
            if (BoltSpacing != null)
            { BoltSpacing.PropertyChanging += OnNestedPropertyChanging; BoltSpacing.PropertyChanged += OnNestedPropertyChanged; }
            if (DistanceBracketTopChannel != null)
            { DistanceBracketTopChannel.PropertyChanging += OnNestedPropertyChanging; DistanceBracketTopChannel.PropertyChanged += OnNestedPropertyChanged; }
            if (WebSpacing != null)
            { WebSpacing.PropertyChanging += OnNestedPropertyChanging; WebSpacing.PropertyChanged += OnNestedPropertyChanged; }
            if (DistanceBracketTopLoad != null)
            { DistanceBracketTopLoad.PropertyChanging += OnNestedPropertyChanging; DistanceBracketTopLoad.PropertyChanged += OnNestedPropertyChanged; }
            if (DistanceConcreteSurfaceLoad != null)
            { DistanceConcreteSurfaceLoad.PropertyChanging += OnNestedPropertyChanging; DistanceConcreteSurfaceLoad.PropertyChanged += OnNestedPropertyChanged; }
            if (FrontProtrusion != null)
            { FrontProtrusion.PropertyChanging += OnNestedPropertyChanging; FrontProtrusion.PropertyChanged += OnNestedPropertyChanged; }
            if (Length != null)
            { Length.PropertyChanging += OnNestedPropertyChanging; Length.PropertyChanged += OnNestedPropertyChanged; }
            if (zFy != null)
            { zFy.PropertyChanging += OnNestedPropertyChanging; zFy.PropertyChanged += OnNestedPropertyChanged; }
            if (zFx != null)
            { zFx.PropertyChanging += OnNestedPropertyChanging; zFx.PropertyChanged += OnNestedPropertyChanged; }
        }
        #endregion

        #region Factory method
        /// <summary>
        /// Creates a fresh bracket through the constructor, then copies values, not objects. A
        /// nested initializer such as Height = { ValueSI = ... } writes ValueSI on the instance the
        /// new bracket already owns instead of assigning a new one, so the copy shares no
        /// measurement object with the original and keeps its own subscriptions. The initializer
        /// runs after the constructor, so every default is overwritten. Each measurement on the
        /// source must be non-null, or reading ValueSI throws.
        /// </summary>
        public BracketGeometryNeutral Clone()
        {
            return new BracketGeometryNeutral()
            {
                Height = { ValueSI = this.Height.ValueSI },
                Width = { ValueSI = this.Width.ValueSI },
                Thickness = { ValueSI = this.Thickness.ValueSI },
                NumberOfBolts = this.NumberOfBolts,
                BoltSpacing = { ValueSI = this.BoltSpacing.ValueSI },
                DistanceBracketTopChannel = { ValueSI = this.DistanceBracketTopChannel.ValueSI },
                WebSpacing = { ValueSI = this.WebSpacing.ValueSI },
                DistanceBracketTopLoad = { ValueSI = this.DistanceBracketTopLoad.ValueSI },
                DistanceConcreteSurfaceLoad = { ValueSI = this.DistanceConcreteSurfaceLoad.ValueSI },
                FrontProtrusion = { ValueSI = this.FrontProtrusion.ValueSI },
                Length = { ValueSI = this.Length.ValueSI },
                zFy = { ValueSI = this.zFy.ValueSI },
                zFx = { ValueSI = this.zFx.ValueSI },
            };
        }
        #endregion
    }
}
