/*
 * Models one bracket: its fixture type, its distance as a nested length, and nested geometry and
 * load objects. Edits inside any nested object are re-raised from the bracket, as in the geometry
 * base. The same data can be written to an XML string and read back from an XmlNode, deep-copied
 * through Clone, and rewired after binary deserialization, when the setters that normally
 * subscribe to the nested objects are not run.
 */
using FentaVan.DataModel;
using VALDEZO.Contracts;
using System;
using System.Linq;
using System.Text;
using FentaVan.Extensions;
using System.ComponentModel;
using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;
using System.Runtime.Serialization;
using System.Xml;

namespace VALDEZO.Project
{
    /// <summary>
    /// Internal type, reached from outside through IBracket; the collection's item generator
    /// creates it.
    /// </summary>
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    internal class Bracket : NotifyPropertyChanged, IBracket, INotifyPropertyChanging, IClonable<IBracket>, ICloneable, IDataXMLValues
    {
        private EFixture m_type;
        private MeasurementProperty<Linear> m_distance;
        private BracketGeometryNeutral m_geometry;
        private BracketLoad m_load;

        /// <summary>
        /// Every nested member is created through its setter so it is subscribed from the start;
        /// the resulting defaults are fixture TOS_Top and distance 175 mm.
        /// </summary>
        public Bracket()
        {
            Type = EFixture.TOS_Top;
            Distance = new MeasurementProperty<Linear>(nameof(MeasurementProperty<Linear>.ValueSI));
            Geometry = new BracketGeometryNeutral();
            Load = new BracketLoad();
            // Written after the Distance setter ran, so this change already passes through the
            // nested handlers, though nothing outside listens yet.
            Distance[Linear.mm] = 175;
        }

        public EFixture Type
        {
            get { return m_type; }
            set
            {
                // Value comparison on the enum, so assigning the current fixture raises no events.
                if (!object.Equals(m_type, value))
                {
                    firePropertyChanging(m_typeChangingArgs);
                    m_type = value;
                    firePropertyChanged(m_typeArgs);
                }
            }
        }

        IMeasurementProperty<Linear> IBracket.Distance => Distance;

        IBracketGeometryNeutral IBracket.Geometry => Geometry;

        /// <summary>
        /// Reads the field directly; it holds the same instance the Load property returns.
        /// </summary>
        IBracketLoad IBracket.Load => m_load;

        public MeasurementProperty<Linear> Distance
        {
            get { return m_distance; }
            set
            {
                // Same reference-based swap as in the geometry base: detach the old instance,
                // store, attach the new one, with Changing fired before and Changed after.
                if (!object.ReferenceEquals(m_distance, value))
                {
                    firePropertyChanging(m_distanceChangingArgs);
                    if (m_distance != null)
                    {
                        m_distance.PropertyChanging -= OnNestedPropertyChanging;
                        m_distance.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_distance = value;
                    if (m_distance != null)
                    {
                        m_distance.PropertyChanging += OnNestedPropertyChanging;
                        m_distance.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_distanceArgs);
                }
            }
        }

        public BracketGeometryNeutral Geometry
        {
            get { return m_geometry; }
            set
            {
                if (!object.ReferenceEquals(m_geometry, value))
                {
                    firePropertyChanging(m_geometryChangingArgs);
                    if (m_geometry != null)
                    {
                        m_geometry.PropertyChanging -= OnNestedPropertyChanging;
                        m_geometry.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_geometry = value;
                    if (m_geometry != null)
                    {
                        m_geometry.PropertyChanging += OnNestedPropertyChanging;
                        m_geometry.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_geometryArgs);
                }
            }
        }

        public BracketLoad Load
        {
            get { return m_load; }
            set
            {
                if (!object.ReferenceEquals(m_load, value))
                {
                    firePropertyChanging(m_loadChangingArgs);
                    if (m_load != null)
                    {
                        m_load.PropertyChanging -= OnNestedPropertyChanging;
                        m_load.PropertyChanged -= OnNestedPropertyChanged;
                    }
                    m_load = value;
                    if (m_load != null)
                    {
                        m_load.PropertyChanging += OnNestedPropertyChanging;
                        m_load.PropertyChanged += OnNestedPropertyChanged;
                    }
                    firePropertyChanged(m_loadArgs);
                }
            }
        }

        #region Logic

        #region IDataXMLValues implements

        /// <summary>
        /// Builds a Bracket element from Type, Distance and the fragments written by Geometry and
        /// Load, in that order; Geometry and Load must not be null here.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder retVal = new StringBuilder();
            retVal.Append("<Bracket>");
            // Element names come from the cached event args, so writing and reading (SetXMLValues)
            // use the same property names.
            retVal.Append(XML.ValueString(m_typeArgs.PropertyName, m_type.ToString()));
            // Distance is stored in millimetres with up to six decimals and no trailing zeros: 175
            // becomes "175", 12.5 becomes "12.5".
            retVal.Append(XML.ValueString(m_distanceArgs.PropertyName, m_distance[Linear.mm].ToString("0.######")));
            retVal.Append(Geometry.GetXMLValues());
            retVal.Append(Load.GetXMLValues());
            retVal.Append("</Bracket>");
            return retVal.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            // A null node leaves the bracket unchanged.
            if (xmlNode == null)
                return;
            // The current value is passed along as the fallback, so a missing or unreadable
            // element keeps what the bracket already holds.
            Type = XML.ParseEnum<EFixture>(xmlNode.SelectSingleNode(m_typeArgs.PropertyName), "value", Type);
            Distance[Linear.mm] = XML.GetAttributes<double>(xmlNode.SelectSingleNode(m_distanceArgs.PropertyName), "value", Distance[Linear.mm]);
            // Geometry and Load are recreated when null, so reading works even on a bracket whose
            // nested members were cleared.
            if (Geometry == null)
                Geometry = new BracketGeometryNeutral();
            Geometry.SetXMLValues(xmlNode.SelectSingleNode("Geometry"));
            if (Load == null)
                Load = new BracketLoad();
            Load.SetXMLValues(xmlNode.SelectSingleNode("Load"));
        }

        #endregion

        #region Cloning

        /// <summary>
        /// Both interface Clone members return the typed deep copy below.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        IBracket IClonable<IBracket>.Clone()
        {
            return Clone();
        }

        public Bracket Clone()
        {
            // The new Bracket first gets its constructor defaults, then the initializer overrides
            // them; Distance = { ValueSI = ... } writes into the Distance instance the constructor
            // made instead of replacing it, so that subscription stays. Geometry and Load are
            // replaced by their own clones through the setters, which move the subscriptions to
            // the copies; a null Geometry or Load here throws NullReferenceException.
            return new Bracket()
            {
                Type = Type,
                Distance = { ValueSI = Distance.ValueSI },
                Geometry = Geometry.Clone(),
                Load = Load.Clone()
            };
        }

        #endregion

        #region INotifyPropertyChanging related

        private void OnNestedPropertyChanging(object sender, PropertyChangingEventArgs args)
        {
            // Forwarding is typed on IBracket here, while the geometry base uses its own class
            // type.
            NestedPropertyChangedForwarder.ConcatPropertyChanging<IBracket>(this, firePropertyChanging, sender, args);
        }

        private void OnNestedPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            NestedPropertyChangedForwarder.ConcatPropertyChanged<IBracket>(this, firePropertyChanged, sender, args);
        }

        #endregion

        #region Serialization related

        /// <summary>
        /// Binary deserialization restores fields without running the property setters, so the
        /// nested subscriptions the setters normally make are attached here.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Each member is checked for null because a serialized bracket may hold a null member.
            if (Distance != null)
            {
                Distance.PropertyChanging += OnNestedPropertyChanging;
                Distance.PropertyChanged += OnNestedPropertyChanged;
            }
            if (Geometry != null)
            {
                Geometry.PropertyChanging += OnNestedPropertyChanging;
                Geometry.PropertyChanged += OnNestedPropertyChanged;
            }
            if (Load != null)
            {
                Load.PropertyChanging += OnNestedPropertyChanging;
                Load.PropertyChanged += OnNestedPropertyChanged;
            }

        }

        #endregion

        #endregion

        /// <summary>
        /// One shared set of args per property; their PropertyName values also serve as XML element
        /// names.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_typeArgs = EventExtensions.CreatePropertyChangedArgs<Bracket>(o => o.Type);
        private static readonly PropertyChangedEventArgs m_distanceArgs = EventExtensions.CreatePropertyChangedArgs<Bracket>(o => o.Distance);
        private static readonly PropertyChangedEventArgs m_geometryArgs = EventExtensions.CreatePropertyChangedArgs<Bracket>(o => o.Geometry);
        private static readonly PropertyChangedEventArgs m_loadArgs = EventExtensions.CreatePropertyChangedArgs<Bracket>(o => o.Load);

        private static readonly PropertyChangingEventArgs m_typeChangingArgs = EventExtensions.CreatePropertyChangingArgs<Bracket>(o => o.Type);
        private static readonly PropertyChangingEventArgs m_distanceChangingArgs = EventExtensions.CreatePropertyChangingArgs<Bracket>(o => o.Distance);
        private static readonly PropertyChangingEventArgs m_geometryChangingArgs = EventExtensions.CreatePropertyChangingArgs<Bracket>(o => o.Geometry);
        private static readonly PropertyChangingEventArgs m_loadChangingArgs = EventExtensions.CreatePropertyChangingArgs<Bracket>(o => o.Load);

    }
}
