/*
 * Holds reinforcement input (type, diameter, Fyk, partial factor GammaMs, an editable flag and
 * TFix) with change notifications and two persistence paths. Binary serialization uses
 * GetObjectData and the protected constructor, XML uses GetXMLValues and SetXMLValues, and
 * equality compares the XML text.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;
using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Linq;
using System.Text;
using FentaVan.DataModel;
using FentaVan.Extensions;
using System.Linq.Expressions;

namespace VALDEZO.Project
{
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	internal class Reinforcement : NotifyPropertyChanged, IReinforcement, ISerializable, IDataXMLValues
	{
		#region Constructors

		/// <summary>
		/// Defaults are an 8 mm diameter, Fyk of 500 MN/m², GammaMs of 1.15 and TFix of 10 mm; Type
		/// starts at its enum's zero value and FykIsEditable at false.
		/// </summary>
		public Reinforcement()
		{
			Diameter = new MeasurementProperty<Linear>("Diameter");
			Diameter[Linear.mm] = 8d;
			Fyk = new MeasurementProperty<Distributedload>("Fyk");
			Fyk[Distributedload.MN_m2] = 500d;
			GammaMs = 1.150d;
			TFix = new MeasurementProperty<Linear>("TFix");
			TFix[Linear.mm] = 10d;
		}

		/// <summary>
		/// TFix is stored under the lower-case key "tfix" rather than its property name, matching
		/// GetObjectData; renaming either side stops saved data from loading.
		/// </summary>
		protected Reinforcement(SerializationInfo info, StreamingContext context)
		{
			Type = (EReinforcementType)info.GetValue(nameof(Type), typeof(EReinforcementType));
			Diameter = (MeasurementProperty<Linear>)info.GetValue(nameof(Diameter), typeof(MeasurementProperty<Linear>));
			Fyk = (MeasurementProperty<Distributedload>)info.GetValue(nameof(Fyk), typeof(MeasurementProperty<Distributedload>));
			FykIsEditable = (bool)info.GetValue(nameof(FykIsEditable), typeof(bool));
			GammaMs = (double)info.GetValue(nameof(GammaMs), typeof(double));
			TFix = (MeasurementProperty<Linear>)info.GetValue("tfix", typeof(MeasurementProperty<Linear>));
		}
		#endregion

		#region PublicProperties

		public EReinforcementType Type
		{
			get => m_type;
			set => ChangeProperty(ref m_type, value);
		}

		public IMeasurementProperty<Linear> Diameter
		{
			get => m_diameter;
			// The handlers re-raise changes inside the measurement value on this object under the
			// nested property name.
			set => this.ChangeProperty(ref m_diameter, value, "Diameter", OnValueChanging, OnValueChanged);
		}
		
		public IMeasurementProperty<Distributedload> Fyk
		{
			get => m_fyk;
			set => this.ChangeProperty(ref m_fyk, value, "Fyk", OnValueChanging, OnValueChanged);
		}
		
		public bool FykIsEditable
		{
			get => m_fykIsEditable;
			set => ChangeProperty(ref m_fykIsEditable, value);
		}

		public double GammaMs
		{
			get => m_GammaMs;
			set => ChangeProperty(ref m_GammaMs, value);
		}

		public IMeasurementProperty<Linear> TFix
		{
			get => m_tFix;
			set => this.ChangeProperty(ref m_tFix, value, "TFix", OnValueChanging, OnValueChanged);
		}
		#endregion

		#region Serialization
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(GetType());

			info.AddValue("Type", Type);
			info.AddValue("Diameter", Diameter);
			info.AddValue("Fyk", Fyk);
			info.AddValue("FykIsEditable", FykIsEditable);
			info.AddValue("GammaMs", GammaMs);
			info.AddValue("tfix", TFix);
		}

		/// <summary>
		/// The element names fyk, fykIsEditable and tfix are lower case and differ from the
		/// property names; SetXMLValues reads the same names. Numbers use at most six decimals, so
		/// a GammaMs of 1.15 writes "1.15".
		/// </summary>
		public string GetXMLValues()
		{
			StringBuilder xmlString = new StringBuilder();
			xmlString.Append("<Reinforcement>");
			xmlString.Append(XML.ValueString("Type", Type.ToString()));
			xmlString.Append(XML.ValueString("Diameter", Diameter[Linear.mm].ToString("0.######")));
			xmlString.Append(XML.ValueString("fyk", Fyk[Distributedload.MN_m2].ToString("0.######")));
			xmlString.Append(XML.ValueString("GammaMs", GammaMs.ToString("0.######")));
			xmlString.Append(XML.ValueString("fykIsEditable", FykIsEditable.ToString()));
			xmlString.Append(XML.ValueString("tfix", TFix[Linear.mm].ToString("0.######")));
			xmlString.Append("</Reinforcement>");

			return xmlString.ToString();
		}

		/// <summary>
		/// Missing elements keep the current Type, Diameter, Fyk and TFix, but GammaMs resets to
		/// 1.15 and FykIsEditable to false. Measurement values are written through the existing
		/// objects, so those must be non-null.
		/// </summary>
		public void SetXMLValues(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return;

			xmlNode = xmlNode.SelectSingleNode("Reinforcement");
			if (xmlNode == null)
				return;

			Type = XML.ParseEnum(xmlNode.SelectSingleNode("Type"), "value", Type);
			Diameter[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("Diameter"), "value", Diameter[Linear.mm]);
			Fyk[Distributedload.MN_m2] = XML.GetAttributes(xmlNode.SelectSingleNode("fyk"), "value", Fyk[Distributedload.MN_m2]);
			GammaMs = XML.GetAttributes(xmlNode.SelectSingleNode("GammaMs"), "value", 1.15);
			FykIsEditable = XML.GetAttributes(xmlNode.SelectSingleNode("fykIsEditable"), "value", false);
			TFix[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("tfix"), "value", TFix[Linear.mm]);
		}

		/// <summary>
		/// Compares XML text, so values that match after six-decimal formatting compare equal, for
		/// example GammaMs values of 1.15 and 1.1500000001.
		/// </summary>
		public bool Equals(IReinforcement obj)
		{
			return obj != null && string.Equals(GetXMLValues(), obj.GetXMLValues());
		}

		#endregion

		#region Event Handling
		/// <summary>
		/// Passes the nested name through unchanged, so a change inside Diameter's value is raised
		/// under the name that value reports, not under "Diameter".
		/// </summary>
		private void OnValueChanging(object sender, PropertyChangingEventArgs e)
		{
			firePropertyChanging(e.PropertyName);
		}

		private void OnValueChanged(object sender, PropertyChangedEventArgs e)
		{
			firePropertyChanged(e.PropertyName, e);
		}
		#endregion
		#region Fields

		private EReinforcementType m_type;
		private IMeasurementProperty<Linear> m_diameter;
		private IMeasurementProperty<Distributedload> m_fyk;
		private bool m_fykIsEditable;
		private double m_GammaMs;
		private IMeasurementProperty<Linear> m_tFix;

		#endregion
	}
}
