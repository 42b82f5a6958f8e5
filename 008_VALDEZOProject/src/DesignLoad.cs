/*
 * Holds a design load as six measured quantities: the point loads Nd, Nxd, Vd and Delta_N and the
 * lengths s and x. It moves them through binary serialization and an XML string format.
 * GetXMLValues and SetXMLValues are template methods: the writer calls appendString between
 * Delta_N and s, and the reader calls xmlValues last, so a derived class adds its own values to
 * both without repeating the shared ones. Setters route through ChangeProperty with the event
 * forwarders at the end of the class. Property x is serialized but takes no part in XML.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Runtime.Serialization;

namespace VALDEZO.Project
{
    using static SellaVia.XML;

    [Serializable]
    class DesignLoad : NotifyPropertyChanged, IDesignLoad, ISerializable
    {
        #region private Felder
        /// <summary>
        /// Values are read and written in fixed units: point loads through Pointload.N and lengths
        /// through Linear.mm.
        /// </summary>
        private IMeasurementProperty<Pointload> m_nd, m_nxd, m_vd, m_deltaN;
        private IMeasurementProperty<Linear> m_s,m_x;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Every quantity gets an empty MeasurementProperty named after its property; the XML
        /// methods index these fields directly, so they depend on this or the deserialization
        /// constructor having run.
        /// </summary>
        public DesignLoad()
        {
            this.Nd = new MeasurementProperty<Pointload>(nameof(this.Nd));
            this.Nxd = new MeasurementProperty<Pointload>(nameof(this.Nxd));
            this.Vd = new MeasurementProperty<Pointload>(nameof(this.Vd));

            this.Delta_N = new MeasurementProperty<Pointload>(nameof(this.Delta_N));

            this.s = new MeasurementProperty<Linear>(nameof(this.s));
            this.x = new MeasurementProperty<Linear>(nameof(this.x));
        }

        /// <summary>
        /// Deserialisierung
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected DesignLoad(SerializationInfo info, StreamingContext context)
        {
            // Keys use nameof, matching GetObjectData; a missing key makes GetValue throw, so all
            // six must be present in the stream.
            this.Nd = (IMeasurementProperty<Pointload>)info.GetValue(nameof(Nd), typeof(IMeasurementProperty<Pointload>));
            this.Nxd = (IMeasurementProperty<Pointload>)info.GetValue(nameof(Nxd), typeof(IMeasurementProperty<Pointload>));
            this.Vd = (IMeasurementProperty<Pointload>)info.GetValue(nameof(Vd), typeof(IMeasurementProperty<Pointload>));

            this.Delta_N = (IMeasurementProperty<Pointload>)info.GetValue(nameof(Delta_N), typeof(IMeasurementProperty<Pointload>));

            this.s = (IMeasurementProperty<Linear>)info.GetValue(nameof(s), typeof(IMeasurementProperty<Linear>));
            this.x = (IMeasurementProperty<Linear>)info.GetValue(nameof(x), typeof(IMeasurementProperty<Linear>));
        }
        #endregion

        #region Properties
        public IMeasurementProperty<Pointload> Nd
        {
            get => this.m_nd;
            set => this.ChangeProperty(ref m_nd, value, nameof(this.Nd), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Pointload> Nxd
        {
            get => this.m_nxd;
            set => ChangeProperty(ref this.m_nxd, value, nameof(this.Nxd), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Pointload> Vd
        {
            get => this.m_vd;
            set => ChangeProperty(ref this.m_vd, value, nameof(this.Vd), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Linear> s
        {
            get => this.m_s;
            set => ChangeProperty(ref m_s, value, nameof(this.s), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        /// <summary>
        /// Unlike the other properties, x assigns its field directly and raises no change
        /// notification.
        /// </summary>
        public IMeasurementProperty<Linear> x { get => this.m_x; set => this.m_x = value; }

        public IMeasurementProperty<Pointload> Delta_N
        {
            get => this.m_deltaN;
            // Only the changed forwarder is passed here, whereas the other setters also pass
            // OnPropertyChanging.
            set => ChangeProperty(ref this.m_deltaN, value, nameof(this.Delta_N), this.OnPropertyChanged);
        }
        #endregion

        #region Serialisierung
        /// <summary>
        /// Serialisierung
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Recording the runtime type means a derived object such as CharacteristicLoad is
            // recreated as that type, through its own protected constructor, which chains back to
            // the one above.
            info.SetType(this.GetType());

            info.AddValue(nameof(this.Nd), this.Nd);
            info.AddValue(nameof(this.Nxd), this.Nxd);
            info.AddValue(nameof(this.Vd), this.Vd);

            info.AddValue(nameof(this.s), this.s);

            info.AddValue(nameof(this.x), this.x);

            info.AddValue(nameof(this.Delta_N), this.Delta_N);
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Element order is Nd, Nxd, Vd, Delta_N, then whatever appendString returns, then s in
        /// millimetres; in this base appendString adds nothing. Values use up to six decimals, e.g.
        /// a length of 250 mm is written as "250".
        /// </summary>
        public virtual string GetXMLValues()
        {
            StringBuilder str = new StringBuilder();

            str.Append("<Load>");
            str.Append(ValueString(nameof(this.Nd), this.m_nd[Pointload.N].ToString("0.######")));
            str.Append(ValueString(nameof(this.Nxd), this.m_nxd[Pointload.N].ToString("0.######")));
            str.Append(ValueString(nameof(this.Vd), this.m_vd[Pointload.N].ToString("0.######")));

            str.Append(ValueString(nameof(this.Delta_N), this.Delta_N[Pointload.N].ToString("0.######")));

            str.Append(appendString());

            str.Append(ValueString(nameof(this.s), this.m_s[Linear.mm].ToString("0.######")));

            str.Append("</Load>");

            return str.ToString();
        }

        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            // A null node or one not named Load is ignored silently, leaving every value as it
            // was; the caller must pass the Load element itself, not its parent.
            if (xmlNode == null) return;
            if (xmlNode.Name != "Load") return;

            // Nd, Vd and s fall back to 0.0 when their value is absent, whereas Nxd and Delta_N
            // fall back to their current value and so survive a file that lacks them.
            this.m_nd[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Nd)).GetAttributes("value", 0.0);
            this.Nxd[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Nxd)).GetAttributes("value", this.Nxd[Pointload.N]);
            this.m_vd[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Vd)).GetAttributes("value", 0.0);

            this.Delta_N[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Delta_N)).GetAttributes("value", this.Delta_N[Pointload.N]);

            this.m_s[Linear.mm] = xmlNode.SelectSingleNode(nameof(this.s)).GetAttributes("value", 0.0);

            // The derived hook runs only after the shared values are set.
            this.xmlValues(xmlNode);
        }

        /// <summary>
        /// Hook for derived classes to add elements inside Load before s; the empty string here
        /// adds nothing.
        /// </summary>
        protected virtual string appendString()
        {
            return string.Empty;
        }

        protected virtual void xmlValues(XmlNode xmlNode)
        {

        }
        #endregion

        #region Eventhandler
        /// <summary>
        /// Forwarders passed to ChangeProperty that re-raise a received change event on this object
        /// under the same property name; protected so CharacteristicLoad's setters can use them
        /// too.
        /// </summary>
        protected void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            this.firePropertyChanging(e.PropertyName);
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e.PropertyName, e);
        }
        #endregion
    }
}
