/*
 * Stores a fire resistance class and a fire exposure, defaulting to None and one-sided exposure,
 * and round-trips them through an XML fragment. Equality is decided by comparing those fragments.
 */
using System;
using System.Text;
using System.Xml;
using SellaVia;
using SellaVia.Data;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
	[Serializable]
	internal class FireProtection : NotifyPropertyChanged, IFireProtection
	{
		private EFireExposure m_fireExposure = EFireExposure.OneSidedFireExposure;
		private EFireResistance fireResistance = EFireResistance.None;

		public FireProtection() { }

		public EFireExposure FireExposure {
			get { return m_fireExposure; }
			set { ChangeProperty(ref m_fireExposure, value, "FireExposure"); }
		}

		public EFireResistance FireResistance {
			get { return fireResistance; }
			set { ChangeProperty(ref fireResistance, value, "FireResistance"); }
		}

		public string GetXMLValues() {
			var sb = new StringBuilder();
			// The element name is spelled FireProdection in both writer and reader, so saved files
			// depend on that exact spelling.
			sb.Append("<FireProdection>");
			// Enums are written by name, which SetXMLValues parses back.
			sb.Append(XML.ValueString("FireResistance", this.FireResistance.ToString()));
			sb.Append(XML.ValueString("FireExposure", this.FireExposure.ToString()));
			sb.Append("</FireProdection>");

			return sb.ToString();
		}

		public void SetXMLValues(XmlNode xmlNode) {
			//check if NULL value
			if (xmlNode == null)
				return;
			//Select first node "FireProdection"
			xmlNode = xmlNode.SelectSingleNode("FireProdection");
			//if no fireprotection available, then return
			if (xmlNode == null)
				return;

			// Missing elements fall back to None and OneSidedFireExposure. The fields are set directly, so
			// loading raises no change notification.
			fireResistance = XML.ParseEnum(xmlNode.SelectSingleNode("FireResistance"), "value", EFireResistance.None);
			m_fireExposure = XML.ParseEnum(xmlNode.SelectSingleNode("FireExposure"), "value", EFireExposure.OneSidedFireExposure);
		}

		/// <summary>
		/// Two objects are equal when their XML strings match. An argument that does not implement
		/// IDataXMLValues throws InvalidCastException.
		/// </summary>
		public bool Equals(IFireProtection obj) {
			if (obj == null)
				return false;

			return string.Equals(this.GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues());
		}
	}
}
