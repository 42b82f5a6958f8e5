/*
 * A characteristic load that adds a simple-load type, a load distance defaulting to 200 mm, and a
 * load type defaulting to design. It saves through the base ISerializable path plus its own three
 * keys. It also writes and reads an XML fragment holding the load distance, design forces,
 * characteristic forces and s. Reading keeps each current value when its element is missing and
 * then hands the node to the base xmlValues.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
	[Serializable]
	class SimpleLoad :
	CharacteristicLoad, ISimpleLoad
	{
		private ESimpleLoadType m_type;
		private IMeasurementProperty<Linear> m_loadDistance;
		/// <summary>
		/// Design is the default, which makes GetXMLValues write the real design forces.
		/// </summary>
		private ELoadType m_loadType = ELoadType.design;

		/// <summary>
		/// The default load distance is 200 mm; Type keeps its enum default.
		/// </summary>
		public SimpleLoad() {
			LoadDistance = new MeasurementProperty<Linear>("LoadDistance");
			LoadDistance[Linear.mm] = 200;
		}

		/// <summary>
		/// Reads the three keys GetObjectData adds, after the base constructor has restored
		/// inherited state.
		/// </summary>
		protected SimpleLoad(SerializationInfo info, StreamingContext context) : base(info, context) {
			Type = (ESimpleLoadType)info.GetValue("Type", typeof(ESimpleLoadType));
			LoadDistance = (IMeasurementProperty<Linear>)info.GetValue("LoadDistance", typeof(IMeasurementProperty<Linear>));
			LoadType = (ELoadType)info.GetValue("LoadType", typeof(ELoadType));
		}

		public ESimpleLoadType Type {
			get { return m_type; }
			set { ChangeProperty(ref m_type, value, "Type"); }
		}

		public IMeasurementProperty<Linear> LoadDistance {
			get { return m_loadDistance; }
			set { ChangeProperty(ref m_loadDistance, value, "LoadDistance", OnPropertyChanging, OnPropertyChanged); }
		}

		/// <summary>
		/// Unlike the other properties, this setter raises no change notification.
		/// </summary>
		public ELoadType LoadType {
			get { return m_loadType; }
			set {
				if (m_loadType != value) {
					m_loadType = value;
				}
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);

			info.AddValue("Type", Type);
			info.AddValue("LoadDistance", LoadDistance);
			info.AddValue("LoadType", LoadType);
		}

		/// <summary>
		/// Neither load type nor x is written here. LoadType travels only through GetObjectData, so
		/// an XML reload keeps the current load type.
		/// </summary>
		public override string GetXMLValues() {
			var sb = new StringBuilder();

			sb.Append("<SimpleLoad>");
			// LoadDistance is written in metres, forces in newtons and s in millimetres, each with
			// up to six decimals. SetXMLValues reads them back in the same units.
			sb.Append(XML.ValueString("LoadDistance", this.LoadDistance[Linear.m].ToString("0.######")));

			// For any load type other than design, the design forces are saved as "0" whatever
			// they hold, so they reload as 0.
			if (m_loadType == ELoadType.design) {
				sb.Append(XML.ValueString("Nd", this.Nd[SellaVia.Measurement.Pointload.N].ToString("0.######")));
				sb.Append(XML.ValueString("Nxd", this.Nxd[SellaVia.Measurement.Pointload.N].ToString("0.######")));
				sb.Append(XML.ValueString("Vd", this.Vd[SellaVia.Measurement.Pointload.N].ToString("0.######")));
			}
			else {
				sb.Append(XML.ValueString("Nd", "0"));
				sb.Append(XML.ValueString("Nxd", "0"));
				sb.Append(XML.ValueString("Vd", "0"));
			}

			sb.Append(XML.ValueString("Nxkg", this.Nxkg[SellaVia.Measurement.Pointload.N].ToString("0.######")));
			sb.Append(XML.ValueString("Nxkq", this.Nxkq[SellaVia.Measurement.Pointload.N].ToString("0.######")));
			sb.Append(XML.ValueString("Nkg", this.Nkg[SellaVia.Measurement.Pointload.N].ToString("0.######")));
			sb.Append(XML.ValueString("Nkq", this.Nkq[SellaVia.Measurement.Pointload.N].ToString("0.######")));
			sb.Append(XML.ValueString("Vkg", this.Vkg[SellaVia.Measurement.Pointload.N].ToString("0.######")));
			sb.Append(XML.ValueString("Vkq", this.Vkq[SellaVia.Measurement.Pointload.N].ToString("0.######")));
			sb.Append(XML.ValueString("s", this.s[Linear.mm].ToString("0.######")));

			sb.Append("</SimpleLoad>");

			return sb.ToString();
		}

		/// <summary>
		/// Each value falls back to its current value when its element is missing, so a partial
		/// fragment only updates what it holds.
		/// </summary>
		public override void SetXMLValues(System.Xml.XmlNode xmlNode) {
			//check if NULL value
			if (xmlNode == null)
				return;
			//Select first node "SimpleLoad"
			xmlNode = xmlNode.SelectSingleNode("SimpleLoad");
			//if no loads available, then return
			if (xmlNode == null)
				return;

			// The load distance is read in metres, matching how it is written.
			this.LoadDistance[Linear.m] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("LoadDistance"), "value", this.LoadDistance[Linear.m]);

			this.Nd[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Nd"), "value", this.Nd[SellaVia.Measurement.Pointload.N]);
			this.Nxd[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Nxd"), "value", this.Nxd[SellaVia.Measurement.Pointload.N]);
			this.Vd[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Vd"), "value", this.Vd[SellaVia.Measurement.Pointload.N]);

			this.Nkg[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Nkg"), "value", this.Nkg[SellaVia.Measurement.Pointload.N]);
			this.Nkq[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Nkq"), "value", this.Nkq[SellaVia.Measurement.Pointload.N]);
			this.Nxkg[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Nxkg"), "value", this.Nxkg[SellaVia.Measurement.Pointload.N]);
			this.Nxkq[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Nxkq"), "value", this.Nxkq[SellaVia.Measurement.Pointload.N]);
			this.Vkg[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Vkg"), "value", this.Vkg[SellaVia.Measurement.Pointload.N]);
			this.Vkq[SellaVia.Measurement.Pointload.N] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Vkq"), "value", this.Vkq[SellaVia.Measurement.Pointload.N]);

			this.s[SellaVia.Measurement.Linear.mm] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("s"), "value", this.s[SellaVia.Measurement.Linear.mm]);
			// GetXMLValues writes no x element, so x stays unchanged unless the fragment carries
			// one.
			this.x[SellaVia.Measurement.Linear.mm] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("x"), "value", this.x[SellaVia.Measurement.Linear.mm]);

			// Runs after the load values are set and passes the SimpleLoad node rather than the
			// outer one.
			this.xmlValues(xmlNode);
		}
	}
}
