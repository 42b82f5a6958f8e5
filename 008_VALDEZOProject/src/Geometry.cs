/*
 * Holds the dimensional inputs of a position as measurement properties (component thickness, four
 * c distances, two e distances, rail pair margin and back concrete cover) together with boolean
 * edge flags. It persists them in two ways: binary serialization through ISerializable, and an XML
 * fragment. The serialization constructor and GetObjectData must use matching key names, and
 * GetXMLValues and SetXMLValues must use matching element names. Equals compares the XML strings,
 * so it only sees what that fragment contains. Changes inside the nested measurements are
 * re-raised as this object's own notifications.
 */
using VALDEZO.Contracts;
using SellaVia;
using SellaVia.Measurement;
using System.ComponentModel;
using System.Text;
using System;
using System.Xml;
using System.Runtime.Serialization;

namespace VALDEZO.Project
{
    [Serializable]
    internal class Geometry : NotifyPropertyChanged, IGeometry, ISerializable
    {
        /// <summary>
        /// Each measurement object is replaced only through its property, whose ChangeProperty call
        /// passes the forwarding handlers. SetXMLValues, by contrast, changes the value through the
        /// indexer of the existing instance.
        /// </summary>
        private IMeasurementProperty<Linear> m_componentThickness;
        private IMeasurementProperty<Linear> m_c11;
        private IMeasurementProperty<Linear> m_c12;
        private IMeasurementProperty<Linear> m_c21;
        private IMeasurementProperty<Linear> m_c22;
        private IMeasurementProperty<Linear> m_e1;
        private IMeasurementProperty<Linear> m_e2;
        private IMeasurementProperty<Linear> m_railPairMargin;
        private IMeasurementProperty<Linear> m_concreteCoverBack;
        /// <summary>
        /// No constructor assignment touches these flags, so a new object starts with all of them
        /// false.
        /// </summary>
        private bool m_edgeC11, m_edgeC12, m_edgeC21, m_edgeC22, m_edgeE1, m_edgeE2, m_railPairUsed;


        /// <summary>
        /// A new object reports a thickness of 200 mm, a back cover of 20 mm, 150 mm each for e1,
        /// e2, c11 and c12, and a rail pair margin of 260 mm. c21 and c22 are created here but
        /// given no value.
        /// </summary>
        public Geometry()
        {
            ComponentThickness = new MeasurementProperty<Linear>("ComponentThickness");
            c11 = new MeasurementProperty<Linear>("c11");
            c12 = new MeasurementProperty<Linear>("c12");
            c21 = new MeasurementProperty<Linear>("c21");
            c22 = new MeasurementProperty<Linear>("c22");
            e1 = new MeasurementProperty<Linear>("e1");
            e2 = new MeasurementProperty<Linear>("e2");
            RailPairMargin = new MeasurementProperty<Linear>("RailPairMargin");
            ConcreteCoverBack = new MeasurementProperty<Linear>("ConcreteCoverBack");

            ComponentThickness[Linear.mm] = 200;
            ConcreteCoverBack[Linear.mm] = 20;
            e1[Linear.mm] = 150;
            e2[Linear.mm] = 150;
            c11[Linear.mm] = 150;
            c12[Linear.mm] = 150;

            RailPairMargin[Linear.mm] = 260;
        }

        protected Geometry(SerializationInfo info, StreamingContext context)
        {
            // Each value is restored through its property setter rather than its field, so
            // ChangeProperty runs during deserialization. The key strings must stay identical to
            // those written in GetObjectData, or GetValue and GetBoolean throw for the missing
            // entry.
            ComponentThickness = (IMeasurementProperty<Linear>)info.GetValue("ComponentThickness", typeof(IMeasurementProperty<Linear>));
            c11 = (IMeasurementProperty<Linear>)info.GetValue("c11", typeof(IMeasurementProperty<Linear>));
            c12 = (IMeasurementProperty<Linear>)info.GetValue("c12", typeof(IMeasurementProperty<Linear>));
            c21 = (IMeasurementProperty<Linear>)info.GetValue("c21", typeof(IMeasurementProperty<Linear>));
            c22 = (IMeasurementProperty<Linear>)info.GetValue("c22", typeof(IMeasurementProperty<Linear>));
            e1 = (IMeasurementProperty<Linear>)info.GetValue("e1", typeof(IMeasurementProperty<Linear>));
            e2 = (IMeasurementProperty<Linear>)info.GetValue("e2", typeof(IMeasurementProperty<Linear>));
            RailPairMargin = (IMeasurementProperty<Linear>)info.GetValue("RailPairMargin", typeof(IMeasurementProperty<Linear>));
            ConcreteCoverBack = (IMeasurementProperty<Linear>)info.GetValue("ConcreteCoverBack", typeof(IMeasurementProperty<Linear>));

            EdgeC11 = info.GetBoolean("EdgeC11");
            EdgeC12 = info.GetBoolean("EdgeC12");
            EdgeC21 = info.GetBoolean("EdgeC21");
            EdgeC22 = info.GetBoolean("EdgeC22");
            EdgeE1 = info.GetBoolean("EdgeE1");
            EdgeE2 = info.GetBoolean("EdgeE2");
            RailPairUsed = info.GetBoolean("RailPairUsed");
        }



        public IMeasurementProperty<Linear> ComponentThickness
        {
            get { return m_componentThickness; }
            set { ChangeProperty(ref m_componentThickness, value, "ComponentThickness", OnPropertyChanging, OnPropertyChanged); }
        }

        /// <summary>
        /// Unlike the measurement properties, the flags pass no forwarding handlers to
        /// ChangeProperty.
        /// </summary>
        public bool EdgeC11
        {
            get { return m_edgeC11; }
            set { ChangeProperty(ref m_edgeC11, value, "EdgeC11"); }
        }
        public bool EdgeC12
        {
            get { return m_edgeC12; }
            set { ChangeProperty(ref m_edgeC12, value, "EdgeC12"); }
        }
        public bool EdgeC21
        {
            get { return m_edgeC21; }
            set { ChangeProperty(ref m_edgeC21, value, "EdgeC21"); }
        }
        public bool EdgeC22
        {
            get { return m_edgeC22; }
            set { ChangeProperty(ref m_edgeC22, value, "EdgeC22"); }
        }
        public bool EdgeE1
        {
            get { return m_edgeE1; }
            set { ChangeProperty(ref m_edgeE1, value, "EdgeE1"); }
        }
        public bool EdgeE2
        {
            get { return m_edgeE2; }
            set { ChangeProperty(ref m_edgeE2, value, "EdgeE2"); }
        }

        public IMeasurementProperty<Linear> c11
        {
            get { return m_c11; }
            set
            {
                ChangeProperty(ref m_c11, value, "c11", OnPropertyChanging, OnPropertyChanged);
            }
        }
        public IMeasurementProperty<Linear> c12
        {
            get { return m_c12; }
            set
            {
                ChangeProperty(ref m_c12, value, "c12", OnPropertyChanging, OnPropertyChanged);
            }
        }
        public IMeasurementProperty<Linear> c21
        {
            get { return m_c21; }
            set
            {
                ChangeProperty(ref m_c21, value, "c21", OnPropertyChanging, OnPropertyChanged);
            }
        }
        public IMeasurementProperty<Linear> c22
        {
            get { return m_c22; }
            set
            {
                ChangeProperty(ref m_c22, value, "c22", OnPropertyChanging, OnPropertyChanged);
            }
        }
        public IMeasurementProperty<Linear> e1
        {
            get { return m_e1; }
            set
            {
                ChangeProperty(ref m_e1, value, "e1", OnPropertyChanging, OnPropertyChanged);
            }
        }
        public IMeasurementProperty<Linear> e2
        {
            get { return m_e2; }
            set
            {
                ChangeProperty(ref m_e2, value, "e2", OnPropertyChanging, OnPropertyChanged);
            }
        }


        public bool RailPairUsed
        {
            get { return m_railPairUsed; }
            set { ChangeProperty(ref m_railPairUsed, value, "RailPairUsed"); }
        }

        public IMeasurementProperty<Linear> RailPairMargin
        {
            get { return m_railPairMargin; }
            set
            {
                ChangeProperty(ref m_railPairMargin, value, "RailPairMargin", OnPropertyChanging, OnPropertyChanged);
            }
        }

        public IMeasurementProperty<Linear> ConcreteCoverBack
        {
            get { return m_concreteCoverBack; }
            set
            {
                ChangeProperty(ref m_concreteCoverBack, value, "ConcreteCoverBack", OnPropertyChanging, OnPropertyChanged);
            }
        }



        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType records the runtime type, so a subclass is rebuilt as itself through its own
            // serialization constructor. All nine measurements and all seven flags are written,
            // including c21, c22, EdgeC21 and EdgeC22, which the XML form leaves out.
            info.SetType(this.GetType());

            info.AddValue("ComponentThickness", ComponentThickness);
            info.AddValue("c11", c11);
            info.AddValue("c12", c12);
            info.AddValue("c21", c21);
            info.AddValue("c22", c22);
            info.AddValue("e1", e1);
            info.AddValue("e2", e2);
            info.AddValue("RailPairMargin", RailPairMargin);
            info.AddValue("ConcreteCoverBack", ConcreteCoverBack);


            info.AddValue("EdgeC11", EdgeC11);
            info.AddValue("EdgeC12", EdgeC12);
            info.AddValue("EdgeC21", EdgeC21);
            info.AddValue("EdgeC22", EdgeC22);
            info.AddValue("EdgeE1", EdgeE1);
            info.AddValue("EdgeE2", EdgeE2);
            info.AddValue("RailPairUsed", RailPairUsed);
        }


        public string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<Geometry>");
            // Lengths are written in millimetres with the format 0.######, which gives up to six
            // decimals and no trailing zeros: 150 becomes "150" and 12.3456789 becomes
            // "12.345679". The decimal separator follows the current culture.
            sb.Append(XML.ValueString("ComponentThickness", m_componentThickness[Linear.mm].ToString("0.######")));
            // The flag element names start lower-case (edgeC11), unlike the property names, and
            // SetXMLValues reads the same spelling. c21, c22, EdgeC21 and EdgeC22 are not written,
            // so they are lost on an XML round trip, and two objects that differ only in them
            // compare equal.
            sb.Append(XML.ValueString("edgeC11", m_edgeC11.ToString()));
            sb.Append(XML.ValueString("edgeC12", m_edgeC12.ToString()));
            sb.Append(XML.ValueString("edgeE1", m_edgeE1.ToString()));
            sb.Append(XML.ValueString("edgeE2", m_edgeE2.ToString()));
            sb.Append(XML.ValueString("c11", m_c11[Linear.mm].ToString("0.######")));
            sb.Append(XML.ValueString("c12", m_c12[Linear.mm].ToString("0.######")));
            sb.Append(XML.ValueString("e1", m_e1[Linear.mm].ToString("0.######")));
            sb.Append(XML.ValueString("e2", m_e2[Linear.mm].ToString("0.######")));
            sb.Append(XML.ValueString("ConcreteCoverBack", ConcreteCoverBack[Linear.mm].ToString("0.######")));
            sb.Append(XML.ValueString("RailPairUsed", RailPairUsed.ToString()));
            sb.Append(XML.ValueString("RailPairMargin", RailPairMargin[Linear.mm].ToString("0.######")));
            sb.Append("</Geometry>");
            return sb.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;

            xmlNode = xmlNode.SelectSingleNode("Geometry");
            if (xmlNode == null)
                return;


            // These assignments write through fields or the measurement indexer, so the edge flags
            // change without notification. Missing elements fall back to fixed values: thickness
            // 200, flags false and c or e distances 0.0. That differs from the 150 the constructor
            // uses, so XML without a c11 element yields 0 mm rather than 150 mm.
            m_componentThickness[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("ComponentThickness"), "value", 200.0);
            m_edgeC11 = XML.GetAttributes(xmlNode.SelectSingleNode("edgeC11"), "value", false);
            m_edgeC12 = XML.GetAttributes(xmlNode.SelectSingleNode("edgeC12"), "value", false);
            m_edgeE1 = XML.GetAttributes(xmlNode.SelectSingleNode("edgeE1"), "value", false);
            m_edgeE2 = XML.GetAttributes(xmlNode.SelectSingleNode("edgeE2"), "value", false);
            m_c11[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("c11"), "value", 0.0);
            m_c12[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("c12"), "value", 0.0);
            m_e1[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("e1"), "value", 0.0);
            m_e2[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("e2"), "value", 0.0);

            // These three keep their current value when the element is absent. RailPairUsed goes
            // through its property and therefore raises a notification.
            ConcreteCoverBack[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("ConcreteCoverBack"), "value", ConcreteCoverBack[Linear.mm]);
            RailPairUsed = XML.GetAttributes(xmlNode.SelectSingleNode("RailPairUsed"), "value", this.RailPairUsed);
            RailPairMargin[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("RailPairMargin"), "value", RailPairMargin[Linear.mm]);
        }

        public bool Equals(IGeometry obj)
        {
            // Equality is string equality of the XML fragments, so it also depends on number
            // formatting and ignores the values the fragment omits.
            return obj != null && string.Equals(this.GetXMLValues(), obj.GetXMLValues());
        }



        /// <summary>
        /// Re-raises events from the nested measurement objects under the property name carried in
        /// the event arguments.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            firePropertyChanging(e.PropertyName);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged(e.PropertyName, e);
        }
    }
}
