/*
 * Holds a bolt's dimensions, material, strength class and restraint options, and keeps them in
 * step across binary serialization, an XML fragment and property-change notifications.
 * GetXMLValues and SetXMLValues write and read a Bolt element with lengths in millimetres, and
 * Equals compares two bolts through that XML text. Setters raise change events through
 * ChangeProperty. LeverArm instead wires its events by hand, so changes inside its measurement
 * object are re-raised on the bolt.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using VALDEZO.Contracts;
using SellaVia;
using SellaVia.Measurement;
using SellaVia.Data;
using System.Xml;
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.DataModel;
using FentaVan.Extensions;

namespace VALDEZO.Project
{
    [Serializable]
    internal class PositionBolt : NotifyPropertyChanged, IPositionBolt
    {
        private IMeasurementProperty<Linear> m_diameter;
        private IMeasurementProperty<Linear> m_length;
        private bool m_isClampingLength;
        private IMeasurementProperty<Linear> m_clampingLength;
        /// <summary>
        /// These defaults are set for every instance, but the serialization constructor overwrites
        /// them from the stream.
        /// </summary>
        private EBoltMaterial m_material = EBoltMaterial.FV;
        private EBoltStrengthClass m_strengthClass;
        private bool m_isStandOffFixing;
        private IMeasurementProperty<Linear> m_leverArm;

        private double m_degreeOfRestraint = 1.0d; // Default value

        public PositionBolt()
        {
            // A new bolt starts with a 12 mm diameter. Length, ClampingLength and LeverArm are
            // created without a value being set.
            this.Diameter = new MeasurementProperty<Linear>(nameof(this.Diameter));
            this.Diameter[Linear.mm] = 12;

            this.Length = new MeasurementProperty<Linear>(nameof(this.Length));

            this.ClampingLength = new MeasurementProperty<Linear>(nameof(this.ClampingLength));

            this.LeverArm = new MeasurementProperty<Linear>("ValueSI");
        }

        /// <summary>
        /// Reads back the keys that GetObjectData writes. The keys come from nameof, so renaming a
        /// property changes its key, and streams written under the old name then fail to load.
        /// </summary>
        protected PositionBolt(SerializationInfo info, StreamingContext context)
        {
            this.Diameter = (IMeasurementProperty<Linear>)info.GetValue(nameof(this.Diameter), typeof(IMeasurementProperty<Linear>));
            this.Length = (IMeasurementProperty<Linear>)info.GetValue(nameof(this.Length), typeof(IMeasurementProperty<Linear>));
            this.IsClampingLength = info.GetBoolean(nameof(this.IsClampingLength));
            this.ClampingLength = (IMeasurementProperty<Linear>)info.GetValue(nameof(this.ClampingLength), typeof(IMeasurementProperty<Linear>));
            this.Material = (EBoltMaterial)info.GetValue(nameof(this.Material), typeof(EBoltMaterial));
            this.StrengthClass = (EBoltStrengthClass)info.GetValue(nameof(this.StrengthClass), typeof(EBoltStrengthClass));
            this.IsStandOffFixing = info.GetBoolean(nameof(this.IsStandOffFixing));
            // Assigning through the property runs the LeverArm setter, so the deserialized
            // measurement is subscribed for nested change events.
            this.LeverArm = (IMeasurementProperty<Linear>)info.GetValue(nameof(this.LeverArm), typeof(IMeasurementProperty<Linear>));
            this.DegreeOfRestraint = info.GetDouble(nameof(this.DegreeOfRestraint));
        }

        #region IPositionBolt implementation
        public IMeasurementProperty<Linear> Diameter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_diameter; }
            // The measurement-valued setters pass OnPropertyChanging and OnPropertyChanged to
            // ChangeProperty. The plain bool, enum and double setters do not.
            set { this.ChangeProperty(ref this.m_diameter, value, nameof(this.Diameter), OnPropertyChanging, OnPropertyChanged); }
        }
        public IMeasurementProperty<Linear> Length
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_length; }
            set { this.ChangeProperty(ref this.m_length, value, nameof(this.Length), OnPropertyChanging, OnPropertyChanged); }
        }
        public IMeasurementProperty<Linear> ClampingLength
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_clampingLength; }
            set { this.ChangeProperty(ref this.m_clampingLength, value, nameof(this.ClampingLength), OnPropertyChanging, OnPropertyChanged); }
        }
        public bool IsClampingLength
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_isClampingLength; }
            set { this.ChangeProperty(ref this.m_isClampingLength, value, nameof(this.IsClampingLength)); }
        }
        public EBoltMaterial Material
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_material; }
            set { this.ChangeProperty(ref this.m_material, value, nameof(this.Material)); }
        }
        public EBoltStrengthClass StrengthClass
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_strengthClass; }
            set { this.ChangeProperty(ref this.m_strengthClass, value, nameof(this.StrengthClass)); }
        }
        public bool IsStandOffFixing
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_isStandOffFixing; }
            set { this.ChangeProperty(ref this.m_isStandOffFixing, value, nameof(this.IsStandOffFixing)); }
        }
        public IMeasurementProperty<Linear> LeverArm
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_leverArm; }

            set
            {
                // Reassigning the same instance does nothing, so no events fire and subscriptions
                // are not doubled.
                if (!Object.ReferenceEquals(this.m_leverArm, value))
                {
                    firePropertyChanging(m_leverArmChangingArgs);

                    // The old measurement is unhooked first, so its later edits stop being
                    // reported as changes of this bolt.
                    if (this.m_leverArm != null)
                    {
                        this.m_leverArm.PropertyChanging -= this.OnNestedPropertyChanging;
                        this.m_leverArm.PropertyChanged -= this.OnNestedPropertyChanged;
                    }
                    this.m_leverArm = value;
                    if (this.m_leverArm != null)
                    {
                        this.m_leverArm.PropertyChanging += this.OnNestedPropertyChanging;
                        this.m_leverArm.PropertyChanged += this.OnNestedPropertyChanged;
                    }
                    // Both events use the cached static args, so listeners see the property name
                    // LeverArm.
                    firePropertyChanged(m_leverArmArgs);
                }
            }
        }
        public double DegreeOfRestraint
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_degreeOfRestraint; }
            set { this.ChangeProperty(ref this.m_degreeOfRestraint, value, nameof(this.DegreeOfRestraint)); }
        }
        #endregion


        #region ISerializable implementation
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Recording the runtime type lets a derived bolt deserialize as its own type.
            info.SetType(this.GetType());

            info.AddValue(nameof(this.Diameter), this.Diameter);
            info.AddValue(nameof(this.Length), this.Length);
            info.AddValue(nameof(this.IsClampingLength), this.IsClampingLength);
            info.AddValue(nameof(this.ClampingLength), this.ClampingLength);
            info.AddValue(nameof(this.Material), this.Material);
            info.AddValue(nameof(this.StrengthClass), this.StrengthClass);
            info.AddValue(nameof(this.IsStandOffFixing), this.IsStandOffFixing);
            info.AddValue(nameof(this.LeverArm), this.LeverArm);
            info.AddValue(nameof(this.DegreeOfRestraint), this.DegreeOfRestraint);
        }
        #endregion

        #region IDataXMLValues implementation

        /// <summary>
        /// Builds the fragment from the current values in a fixed order. SetXMLValues reads it back
        /// by element name, and Equals compares these strings.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder xmlValues = new StringBuilder();

            xmlValues.Append("<Bolt>");

            // Lengths are written in millimetres with up to six decimals and no trailing zeros: 12
            // gives "12", and 0.1234567 gives "0.123457".
            xmlValues.Append(XML.ValueString("Diameter", this.m_diameter[Linear.mm].ToString("0.######")));

            xmlValues.Append(XML.ValueString("Length", this.m_length[Linear.mm].ToString("0.######")));

            xmlValues.Append(XML.ValueString("IsClampingLength", this.IsClampingLength.ToString()));

            xmlValues.Append(XML.ValueString("ClampingLength", this.ClampingLength[Linear.mm].ToString("0.######")));

            xmlValues.Append(XML.ValueString("Material", this.m_material.ToString()));

            xmlValues.Append(XML.ValueString("StrengthClass", this.m_strengthClass.ToString()));

            xmlValues.Append(XML.ValueString("IsStandOffFixing", this.IsStandOffFixing.ToString()));

            xmlValues.Append(XML.ValueString("LeverArm", this.LeverArm[Linear.mm].ToString("0.######")));

            xmlValues.Append(XML.ValueString("DegreeOfRestraint", this.DegreeOfRestraint.ToString("0.######")));

            xmlValues.Append("</Bolt>");

            return xmlValues.ToString();
        }


        public void SetXMLValues(XmlNode xmlNode)
        {
            // A null node is ignored, and a node without a Bolt child leaves the bolt unchanged.
            if (xmlNode == null)
                return;

            XmlNode nodeBolt = xmlNode.SelectSingleNode("Bolt");

            if (nodeBolt != null)
            {
                // Diameter and Length are written into the existing measurement objects through
                // their backing fields, without replacing those objects.
                this.m_diameter[Linear.mm] = XML.GetAttributes(nodeBolt.SelectSingleNode("Diameter"), "value", 0.0d);

                this.m_length[Linear.mm] = XML.GetAttributes(nodeBolt.SelectSingleNode("Length"), "value", this.m_length[Linear.mm]);

                // A missing IsClampingLength node resets the flag to false, and IsStandOffFixing
                // below does the same.
                IsClampingLength = XML.GetAttributes(nodeBolt.SelectSingleNode("IsClampingLength"), "value", false);

                // A missing Length or ClampingLength node keeps the current value, while a missing
                // Diameter or LeverArm becomes 0.
                this.ClampingLength[Linear.mm] = XML.GetAttributes(nodeBolt.SelectSingleNode("ClampingLength"), "value", this.ClampingLength[Linear.mm]);

                // The strength class and the material are set on their fields directly, so no
                // change notification fires for them.
                var boltStrengthClass = XML.ParseEnum(nodeBolt.SelectSingleNode("StrengthClass"), "value", m_strengthClass);
                // With no StrengthClass node, the current class is passed as the default and kept.
                this.m_strengthClass = boltStrengthClass;

                // When a class is known, the material is derived from it and any Material node is
                // ignored. Only a None class falls back to the stored Material node, and if that
                // node is absent the current material is kept.
                if (Equals(boltStrengthClass, EBoltStrengthClass.None)) // Old xml result file had no StrengthClass
                    this.m_material = XML.ParseEnum(nodeBolt.SelectSingleNode("Material"), "value", m_material);
                else
                    this.m_material = new BoltStrengthClassToBoltMaterialConverter().Convert(boltStrengthClass);

                IsStandOffFixing = XML.GetAttributes(nodeBolt.SelectSingleNode("IsStandOffFixing"), "value", false);

                this.LeverArm[Linear.mm] = XML.GetAttributes(nodeBolt.SelectSingleNode("LeverArm"), "value", 0.0d);

                // A missing node (older files) sets DegreeOfRestraint to the constructor default of
                // 1.0.
                this.DegreeOfRestraint = XML.GetAttributes(nodeBolt.SelectSingleNode("DegreeOfRestraint"), "value", 1.0d);
            }
        }


        /// <summary>
        /// Two bolts are equal when their XML fragments match, so values that differ only past the
        /// sixth decimal, such as 12 and 12.0000001 mm, compare equal.
        /// </summary>
        public bool Equals(IPositionBolt obj)
        {
            if (obj == null)
                return false;

            return string.Equals(GetXMLValues(), obj.GetXMLValues());
        }

        #endregion IDataXMLValues implementation

        #region PropertyChanging/Changed handling

        /// <summary>
        /// Built once per type from the LeverArm expression and reused on every LeverArm change.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_leverArmArgs = EventExtensions.CreatePropertyChangedArgs<PositionBolt>(o => o.LeverArm);

        private static readonly PropertyChangingEventArgs m_leverArmChangingArgs = EventExtensions.CreatePropertyChangingArgs<PositionBolt>(o => o.LeverArm);


        /// <summary>
        /// Subscribed only to LeverArm's measurement. It hands the nested sender and args, together
        /// with this bolt's raise method, to NestedPropertyChangedForwarder.
        /// </summary>
        protected void OnNestedPropertyChanging(object sender, PropertyChangingEventArgs args)
        {
            NestedPropertyChangedForwarder.ConcatPropertyChanging<PositionBolt>(this, this.firePropertyChanging, sender, args);
        }


        protected void OnNestedPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            NestedPropertyChangedForwarder.ConcatPropertyChanged<PositionBolt>(this, this.firePropertyChanged, sender, args);
        }


        /// <summary>
        /// Passed to ChangeProperty by the measurement setters. It re-raises the event on this bolt
        /// under the incoming property name.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            this.firePropertyChanging(e.PropertyName);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e.PropertyName, e);
        }
        #endregion
    }
}
