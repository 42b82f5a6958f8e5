/*
 * Holds custom rail settings, a base profile name and hef with a default of 45 mm. They are saved
 * either through ISerializable or as an XML fragment. Change events from the hef property object
 * are relayed as this object's own events.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
	[Serializable]
	internal class CustomRailProperties : NotifyPropertyChanged, ICustomRailProperties, ISerializable
	{
		private MeasurementProperty<Linear> m_hef;
		private string m_baseProfile = string.Empty;

		public CustomRailProperties() {
			this.hef = new MeasurementProperty<Linear>("hef");
			hef[SellaVia.Measurement.Linear.mm] = 45;
		}

		/// <summary>
		/// Reads the same two keys that GetObjectData writes.
		/// </summary>
		public CustomRailProperties(SerializationInfo info, StreamingContext context) {
			BaseProfile = info.GetString("BaseProfile");
			hef = (MeasurementProperty<Linear>)info.GetValue("hef",typeof(MeasurementProperty<Linear>));
		}

		public string BaseProfile {
			get { return m_baseProfile; }
			set { ChangeProperty(ref m_baseProfile, value, "BaseProfile"); }
		}

		IMeasurementProperty<Linear> ICustomRailProperties.hef {
			get { return hef; }
		}

		/// <summary>
		/// The setter hands ChangeProperty the two forwarders below along with the new value.
		/// </summary>
		public MeasurementProperty<Linear> hef {
			get { return m_hef; }
			set { ChangeProperty(ref m_hef, value, "hef", OnPropertyChanging, OnPropertyChanged); }
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("BaseProfile", BaseProfile);
			info.AddValue("hef", hef);
		}
		public string GetXMLValues() {
			var sb = new StringBuilder();

			sb.Append("<CustomRailProperties>");

			sb.Append(XML.ValueString("BaseProfile", this.m_baseProfile));
			// Hef is written in millimetres with up to six decimals.
			sb.Append(XML.ValueString("Hef", this.m_hef[Linear.mm].ToString("0.######")));

			sb.Append("</CustomRailProperties>");

			return sb.ToString();
		}

		/// <summary>
		/// A missing BaseProfile reloads as an empty string and a missing Hef as 45 mm. Fields are
		/// written directly, bypassing the BaseProfile and hef setters.
		/// </summary>
		public void SetXMLValues(XmlNode xmlNode) {
			if (xmlNode == null)
				return;

			xmlNode = xmlNode.SelectSingleNode("CustomRailProperties");

			// if no customrailProperty available, then return
			if (xmlNode == null)
				return;

			m_baseProfile = XML.GetAttributes<String>(xmlNode.SelectSingleNode("BaseProfile"), "value", String.Empty);
			m_hef[Linear.mm] = XML.GetAttributes<double>(xmlNode.SelectSingleNode("Hef"), "value", 45d);
		}

		/// <summary>
		/// Passes the property name on as this object's PropertyChanging, and the method below does
		/// the same for PropertyChanged.
		/// </summary>
		private void OnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e) {
			firePropertyChanging(e.PropertyName);
		}

		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			firePropertyChanged(e.PropertyName, e);
		}

	}
}
