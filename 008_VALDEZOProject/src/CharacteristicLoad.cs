/*
 * Extends the design load with six characteristic point loads and plugs them into the base class's
 * serialization and XML paths. Binary serialization chains through the base: GetObjectData adds
 * the six values after the base ones, and the deserialization constructor reads them after
 * base(info, context) has restored the design values. For XML, the base SetXMLValues reads the
 * shared elements and then calls the xmlValues override. The base GetXMLValues and this class's
 * own GetXMLValues both insert appendString between Delta_N and s. This class's writer replaces
 * the stored design values Nd, Nxd and Vd with zeros.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using VALDEZO.Contracts;
using SellaVia;
using System.Runtime.Serialization;
using SellaVia.Measurement;

namespace VALDEZO.Project
{
    using static SellaVia.XML;

    [Serializable]
    class CharacteristicLoad : DesignLoad, ICharacteristicLoad
    {
        #region private Felder
        /// <summary>
        /// Backing fields for the six characteristic loads, assigned by the constructors through
        /// the property setters; the XML and string methods index these fields directly, so they
        /// rely on a constructor having run.
        /// </summary>
        private IMeasurementProperty<Pointload> m_nkg, m_nkq, m_nxkg, m_nxkq, m_vkg, m_vkq;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Creates each load empty and names it after its property, assigning through the setters
        /// so ChangeProperty receives DesignLoad's forwarding handlers; the implicit base
        /// constructor has already set up Nd, Nxd, Vd, Delta_N, s and x.
        /// </summary>
        public CharacteristicLoad()
        {
            this.Nkg = new MeasurementProperty<Pointload>(nameof(this.Nkg));
            this.Nkq = new MeasurementProperty<Pointload>(nameof(this.Nkq));

            this.Nxkg = new MeasurementProperty<Pointload>(nameof(this.Nxkg));
            this.Nxkq = new MeasurementProperty<Pointload>(nameof(this.Nxkq));

            this.Vkg = new MeasurementProperty<Pointload>(nameof(this.Vkg));
            this.Vkq = new MeasurementProperty<Pointload>(nameof(this.Vkq));
        }

        /// <summary>
        /// Deserialisierung.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected CharacteristicLoad(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The keys here are string literals while GetObjectData writes them with nameof, so
            // renaming a property breaks the pairing unless this key is changed too; GetValue then
            // cannot find the key.
            this.Nkg = (IMeasurementProperty<Pointload>)info.GetValue("Nkg", typeof(IMeasurementProperty<Pointload>));
            this.Nkq = (IMeasurementProperty<Pointload>)info.GetValue("Nkq", typeof(IMeasurementProperty<Pointload>));

            this.Nxkg = (IMeasurementProperty<Pointload>)info.GetValue("Nxkg", typeof(IMeasurementProperty<Pointload>));
            this.Nxkq = (IMeasurementProperty<Pointload>)info.GetValue("Nxkq", typeof(IMeasurementProperty<Pointload>));

            this.Vkg = (IMeasurementProperty<Pointload>)info.GetValue("Vkg", typeof(IMeasurementProperty<Pointload>));
            this.Vkq = (IMeasurementProperty<Pointload>)info.GetValue("Vkq", typeof(IMeasurementProperty<Pointload>));
        }
        #endregion

        #region Properties
        public IMeasurementProperty<Pointload> Nkg
        {
            get => this.m_nkg;
            // Each setter passes DesignLoad's changing and changed forwarders, which re-raise a
            // received event on this object under the event's own property name.
            set => this.ChangeProperty(ref this.m_nkg, value, nameof(this.Nkg), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Pointload> Nkq
        {
            get => this.m_nkq;
            set => this.ChangeProperty(ref this.m_nkq, value, nameof(this.Nkq), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Pointload> Nxkg
        {
            get => this.m_nxkg;
            set => this.ChangeProperty(ref this.m_nxkg, value, nameof(this.Nxkg), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Pointload> Nxkq
        {
            get => this.m_nxkq;
            set => this.ChangeProperty(ref this.m_nxkq, value, nameof(this.Nxkq), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Pointload> Vkg
        {
            get => this.m_vkg;
            set => this.ChangeProperty(ref this.m_vkg, value, nameof(this.Vkg), this.OnPropertyChanging, this.OnPropertyChanged);
        }

        public IMeasurementProperty<Pointload> Vkq
        {
            get => this.m_vkq;
            set => this.ChangeProperty(ref this.m_vkq, value, nameof(this.Vkq), this.OnPropertyChanging, this.OnPropertyChanged);
        }
        #endregion

        #region Serialisierung
        /// <summary>
        /// Serialisierung.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call comes first and also records the runtime type in the stream, so
            // deserialization comes back through the protected constructor above.
            base.GetObjectData(info, context);

            info.AddValue(nameof(this.Nkg), this.Nkg);
            info.AddValue(nameof(this.Nkq), this.Nkq);

            info.AddValue(nameof(this.Nxkg), this.Nxkg);
            info.AddValue(nameof(this.Nxkq), this.Nxkq);

            info.AddValue(nameof(this.Vkg), this.Vkg);
            info.AddValue(nameof(this.Vkq), this.Vkq);
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Supplies the six characteristic values to the XML writers, each read in the Pointload.N
        /// unit and formatted with up to six decimals and no trailing zeros, e.g. 12.5 becomes
        /// "12.5" and 3 becomes "3".
        /// </summary>
        protected override string appendString()
        {
            StringBuilder str = new StringBuilder();

            str.Append(ValueString(nameof(this.Nkg), this.m_nkg[Pointload.N].ToString("0.######")));
            str.Append(ValueString(nameof(this.Nkq), this.m_nkq[Pointload.N].ToString("0.######")));
            str.Append(ValueString(nameof(this.Nxkg), this.Nxkg[Pointload.N].ToString("0.######")));
            str.Append(ValueString(nameof(this.Nxkq), this.Nxkq[Pointload.N].ToString("0.######")));
            str.Append(ValueString(nameof(this.Vkg), this.m_vkg[Pointload.N].ToString("0.######")));
            str.Append(ValueString(nameof(this.Vkq), this.m_vkq[Pointload.N].ToString("0.######")));

            return str.ToString();
        }

        /// <summary>
        /// Called by the base SetXMLValues after it has read the shared elements; Nkg, Nkq, Vkg and
        /// Vkq fall back to 0.0, while Nxkg and Nxkq fall back to their current value, so a file
        /// without those two leaves them unchanged.
        /// </summary>
        protected override void xmlValues(XmlNode xmlNode)
        {
            this.m_nkg[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Nkg)).GetAttributes("value", 0.0);
            this.m_nkq[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Nkq)).GetAttributes("value", 0.0);

            this.Nxkg[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Nxkg)).GetAttributes("value", this.Nxkg[Pointload.N]);
            this.Nxkq[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Nxkq)).GetAttributes("value", this.Nxkq[Pointload.N]);

            this.m_vkg[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Vkg)).GetAttributes("value", 0.0);
            this.m_vkq[Pointload.N] = xmlNode.SelectSingleNode(nameof(this.Vkq)).GetAttributes("value", 0.0);
        }

        /// <summary>
        /// Keeps the base element order but writes "0" for Nd, Nxd and Vd instead of their stored
        /// values, so reading this XML back through SetXMLValues sets those three to zero; Delta_N,
        /// the six characteristic values and the load length s are written as stored.
        /// </summary>
        public override string GetXMLValues()
        {
            StringBuilder str = new StringBuilder();

            str.Append("<Load>");

            // append old parameters
            str.Append(XML.ValueString(nameof(this.Nd), "0"));
            str.Append(XML.ValueString(nameof(this.Nxd), "0"));
            str.Append(XML.ValueString(nameof(this.Vd), "0"));
            str.Append(XML.ValueString(nameof(this.Delta_N), this.Delta_N[Pointload.N].ToString("0.######")));

            // append this parameters
            str.Append(appendString());

            // append loadlength
            str.Append(ValueString(nameof(this.s), this.s[Linear.mm].ToString("0.######")));

            // Length x is not written here or in the base writer, so an XML round trip leaves it
            // at whatever the object already held.
            str.Append("</Load>");

            return str.ToString();
        }
        #endregion
    }
}
