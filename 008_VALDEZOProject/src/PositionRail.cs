/*
 * Holds the rail settings of a position (angle, length, manual nominal height, material, profile,
 * type and anchor count options) and keeps them in step with listeners through change
 * notifications. Nested measurement values and the custom-rail properties raise their own events,
 * and the setters hook these up so a change inside them is raised again on the rail. The state
 * round-trips two ways: binary serialization via GetObjectData and the protected constructor, and
 * an XML fragment via GetXMLValues and SetXMLValues, which must use the same element names.
 * Equality compares the XML text.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;
using System.Linq.Expressions;
using FentaVan.DataModel;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using FentaVan.Extensions;
using SellaVia.Data;
using VALDEZO.Services;


namespace VALDEZO.Project
{

	[Serializable]
	internal class PositionRail : NotifyPropertyChanged, IPositionRail, INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues, ISerializable
	{
		#region Constants
		/// <summary>
		/// These event args are built once from the property expressions and reused by the
		/// hand-written setters below.
		/// </summary>
		private static readonly PropertyChangedEventArgs m_isManualhNomArgs = EventExtensions.CreatePropertyChangedArgs<PositionRail>(o => o.IsManualhNom);
		private static readonly PropertyChangingEventArgs m_manualhNomChangingArgs = EventExtensions.CreatePropertyChangingArgs<PositionRail>(o => o.ManualhNom);
		private static readonly PropertyChangedEventArgs m_manualhNomArgs = EventExtensions.CreatePropertyChangedArgs<PositionRail>(o => o.ManualhNom);
		#endregion
		#region Constructors
		/// <summary>
		/// Starts with an 800 mm length and fresh measurement and custom-rail objects, so the XML
		/// and indexer paths do not meet a null nested value on a new rail.
		/// </summary>
		public PositionRail()
		{
			ManualhNom = new MeasurementProperty<Linear>("ValueSI");
			Angle = new MeasurementProperty<Degree>("Angle");
			Length = new MeasurementProperty<Linear>("Length");
			Length[Linear.mm] = 800;

			CustomRailProperties = new CustomRailProperties();
		}
		/// <summary>
		/// Reads back the keys written by GetObjectData, so key names and types must match it
		/// exactly. Assigning through the setters rather than the fields also hooks the nested
		/// values' events.
		/// </summary>
		protected PositionRail(SerializationInfo info, StreamingContext context)
		{
			Angle = (IMeasurementProperty<SellaVia.Measurement.Degree>)info.GetValue("Angle", typeof(IMeasurementProperty<Degree>));
			Length = (IMeasurementProperty<SellaVia.Measurement.Linear>)info.GetValue("Length", typeof(IMeasurementProperty<Linear>));

			IsManualhNom = info.GetBoolean("IsManualhNom");
			ManualhNom = (IMeasurementProperty<SellaVia.Measurement.Linear>)info.GetValue("ManualhNom", typeof(IMeasurementProperty<Linear>));
			Material = (ERailMaterial)info.GetValue("Material", typeof(ERailMaterial));
			Profil = info.GetString("Profil");
			RailProfileType = (ERailProfileType)info.GetValue("RailProfileType", typeof(ERailProfileType));
			RailType = (ERailType)info.GetValue("RailType", typeof(ERailType));
			RolledType = (ERolledType)info.GetValue("RolledType", typeof(ERolledType));
			IsStandardLength = info.GetBoolean("IsStandardLength");
			IsCustomAnchorCount = info.GetBoolean("IsCustomAnchorCount");
			CustomAnchorCount = info.GetInt32("CustomAnchorCount");

			IsCustomRail = info.GetBoolean("IsCustomRail");
			CustomRailProperties = (ICustomRailProperties)info.GetValue("CustomRailProperties", typeof(ICustomRailProperties));
		}
		#endregion

		#region PublicProperties

		public IMeasurementProperty<Degree> Angle
		{
			get => m_angle;
			// ChangeProperty gets the name and the two handlers below, which re-raise a nested
			// value's events under the nested event's own property name, without a prefix.
			set => this.ChangeProperty(ref m_angle, value, "Angle", OnPropertyChanging, OnPropertyChanged);
		}

		public IMeasurementProperty<SellaVia.Measurement.Linear> Length
		{
			get => m_length;
			set => this.ChangeProperty(ref m_length, value, "Length", OnPropertyChanging, OnPropertyChanged);
		}

		public bool IsManualhNom
		{
			get => m_isManualhNom;
			set
			{
				if (!Equals(m_isManualhNom, value))
				{
					m_isManualhNom = value;
					this.firePropertyChanged(m_isManualhNomArgs);
				}
			}
		}

		public IMeasurementProperty<SellaVia.Measurement.Linear> ManualhNom
		{
			get => m_manualhNom;
			set
			{
				// Compared by reference, so assigning the same object raises nothing. Order
				// matters: the changing event fires before the swap, the old value is unhooked so
				// its later edits stop reaching this rail, then the new value is hooked and the
				// changed event fires.
				if (!ReferenceEquals(m_manualhNom, value))
				{
					firePropertyChanging(m_manualhNomChangingArgs);

					if (m_manualhNom != null)
					{
						m_manualhNom.PropertyChanging -= OnNestedPropertyChanging;
						m_manualhNom.PropertyChanged -= OnNestedPropertyChanged;
					}

					m_manualhNom = value;

					if (m_manualhNom != null)
					{
						m_manualhNom.PropertyChanging += OnNestedPropertyChanging;
						m_manualhNom.PropertyChanged += OnNestedPropertyChanged;
					}

					firePropertyChanged(m_manualhNomArgs);
				}
			}
		}

		public ERailMaterial Material
		{
			get => m_material;
			set => ChangeProperty(ref m_material, value);
		}

		/// <summary>
		/// Setting the profile to exactly "Custom" (ordinal, case-sensitive) turns IsCustomRail on;
		/// any other value, including null, turns it off.
		/// </summary>
		public string Profil
		{
			get => m_profil;
			set
			{
				ChangeProperty(ref m_profil, value);
				IsCustomRail = string.Equals(value, "Custom");
			}
		}

		public ERailProfileType RailProfileType
		{
			get => m_railProfileType;
			set => ChangeProperty(ref m_railProfileType, value);
		}

		public ERailType RailType
		{
			get => m_railType;
			set => ChangeProperty(ref m_railType, value);
		}

		public ERolledType RolledType
		{
			get => (ERolledType.Hot | ERolledType.Cold);
			set { }
		}

		public bool IsStandardLength
		{
			get => m_isStandardLength;
			set => ChangeProperty(ref m_isStandardLength, value);
		}

		public bool IsCustomAnchorCount
		{
			get => m_isCustomAnchorCount;
			set => ChangeProperty(ref m_isCustomAnchorCount, value);
		}

		public int CustomAnchorCount
		{
			get => m_customAnchorCount;
			set => ChangeProperty(ref m_customAnchorCount, value);
		}

		public bool IsCustomRail
		{
			get => m_isCustomRail;
			set => ChangeProperty(ref m_isCustomRail, value);
		}

		public ICustomRailProperties CustomRailProperties
		{
			get => m_customRailProperties;
			// Unlike Angle and Length, edits inside the custom properties are re-raised with a
			// prefix: a nested property P arrives as "CustomRailProperties.P".
			set => this.ChangeProperty(ref m_customRailProperties, value, "CustomRailProperties", OnCustomRailPropertiesChanging, OnCustomRailPropertiesChanged);
		}

		#endregion

		#region Serialization

		/// <summary>
		/// SetType records the runtime type in the stream so that type's protected constructor is
		/// used on load. Every key written here must match the names read there.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(GetType());

			info.AddValue("Angle", Angle);
			info.AddValue("Length", Length);

			info.AddValue("IsManualhNom", IsManualhNom);
			info.AddValue("ManualhNom", ManualhNom);
			info.AddValue("Material", Material);
			info.AddValue("Profil", Profil);
			info.AddValue("RailProfileType", RailProfileType);
			info.AddValue("RailType", RailType);
			info.AddValue("RolledType", RolledType);
			info.AddValue("IsStandardLength", IsStandardLength);
			info.AddValue("IsCustomAnchorCount", IsCustomAnchorCount);
			info.AddValue("CustomAnchorCount", CustomAnchorCount);

			info.AddValue("IsCustomRail", IsCustomRail);
			info.AddValue("CustomRailProperties", CustomRailProperties);
		}

		/// <summary>
		/// Writes one element per value inside &lt;Rail&gt;; numbers are in degrees and millimetres
		/// with at most six decimals and no trailing zeros, so 800 mm becomes "800" and 12.50
		/// becomes "12.5". The custom-rail fragment is nested inside &lt;Rail&gt; only when that
		/// object exists, and SetXMLValues reads it back from the same node.
		/// </summary>
		public string GetXMLValues()
		{
			StringBuilder xmlString = new StringBuilder();
			xmlString.Append("<Rail>");
			xmlString.Append(XML.ValueString("Angle", m_angle[Degree.DEG].ToString("0.######")));
			xmlString.Append(XML.ValueString("Length", m_length[Linear.mm].ToString("0.######")));
			xmlString.Append(XML.ValueString("IsManualhNom", IsManualhNom.ToString()));
			xmlString.Append(XML.ValueString("ManualhNom", ManualhNom[Linear.mm].ToString("0.######")));
			xmlString.Append(XML.ValueString("IsStandardLength", m_isStandardLength.ToString()));
			xmlString.Append(XML.ValueString("Material", m_material.ToString()));
			xmlString.Append(XML.ValueString("Profil", m_profil.ToString()));
			xmlString.Append(XML.ValueString("RailProfileType", m_railProfileType.ToString()));
			xmlString.Append(XML.ValueString("RailType", m_railType.ToString()));
			xmlString.Append(XML.ValueString("RolledType", m_rolledType.ToString()));
			xmlString.Append(XML.ValueString("IsCustomAnchorCount", m_isCustomAnchorCount.ToString()));
			xmlString.Append(XML.ValueString("CustomAnchorCount", m_customAnchorCount.ToString()));
			if (m_customRailProperties != null)
				xmlString.Append(m_customRailProperties.GetXMLValues());
			xmlString.Append("</Rail>");

			return xmlString.ToString();
		}

		/// <summary>
		/// Expects a parent node with a Rail child; with no node or no Rail child, nothing changes.
		/// </summary>
		public void SetXMLValues(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return;

			xmlNode = xmlNode.SelectSingleNode("Rail");
			if (xmlNode == null)
				return;

			// Angle and Length fall back to 0 when their elements are missing, unlike the values
			// below that keep their current value. Both write through the existing measurement
			// objects, so those must be non-null.
			m_angle[Degree.DEG] = XML.GetAttributes(xmlNode.SelectSingleNode("Angle"), "value", 0d);

			m_length[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("Length"), "value", 0d);
			// These keep their current value when the element is missing.
			IsStandardLength = XML.GetAttributes(xmlNode.SelectSingleNode("IsStandardLength"), "value", IsStandardLength);
			IsManualhNom = XML.GetAttributes(xmlNode.SelectSingleNode("IsManualhNom"), "value", IsManualhNom);
			ManualhNom[Linear.mm] = XML.GetAttributes(xmlNode.SelectSingleNode("ManualhNom"), "value", ManualhNom[Linear.mm]);
			// Assigned to the fields directly, so no change notification is raised for these
			// values; only the profile goes through its setter, which also sets IsCustomRail.
			m_material = XML.ParseEnum(xmlNode.SelectSingleNode("Material"), "value", ERailMaterial.fv);
			Profil = XML.GetAttributes(xmlNode.SelectSingleNode("Profil"), "value", string.Empty);
			m_railProfileType = XML.ParseEnum(xmlNode.SelectSingleNode("RailProfileType"), "value", ERailProfileType.Smooth);
			m_railType = XML.ParseEnum(xmlNode.SelectSingleNode("RailType"), "value", ERailType.VALDEZO);
			m_rolledType = XML.ParseEnum(xmlNode.SelectSingleNode("RolledType"), "value", (ERolledType.Hot | ERolledType.Cold));
			IsCustomAnchorCount = XML.GetAttributes(xmlNode.SelectSingleNode("IsCustomAnchorCount"), "value", IsCustomAnchorCount);
			CustomAnchorCount = XML.GetAttributes(xmlNode.SelectSingleNode("CustomAnchorCount"), "value", CustomAnchorCount);

			// Only a custom profile rebuilds the custom-rail properties, as a fresh object read
			// from the same Rail node; for other profiles the existing object is kept as it is.
			if (m_profil == "Custom")
			{
				CustomRailProperties = new CustomRailProperties();
				CustomRailProperties.SetXMLValues(xmlNode);
			}
		}

		/// <summary>
		/// Two rails are equal when their XML text matches, so differences below six decimals
		/// vanish: lengths of 800 and 800.0000001 mm both write "800" and compare equal.
		/// </summary>
		public bool Equals(IPositionRail obj)
		{
			return obj != null && string.Equals(GetXMLValues(), obj.GetXMLValues());
		}

		#endregion

		#region Event Handling     

		/// <summary>
		/// Forwards events of the ManualhNom value, which its setter hooks, through
		/// NestedPropertyChangedForwarder with this rail as owner.
		/// </summary>
		private void OnNestedPropertyChanging(object sender, PropertyChangingEventArgs args)
		{
			NestedPropertyChangedForwarder.ConcatPropertyChanging(this, firePropertyChanging, sender, args);
		}

		private void OnNestedPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			NestedPropertyChangedForwarder.ConcatPropertyChanged(this, firePropertyChanged, sender, args);
		}

		/// <summary>
		/// Used for Angle and Length; passes the nested property name through unchanged.
		/// </summary>
		private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
		{
			firePropertyChanging(e.PropertyName);
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			firePropertyChanged(e.PropertyName, e);
		}

		private void OnCustomRailPropertiesChanging(object sender, PropertyChangingEventArgs e)
		{
			firePropertyChanging("CustomRailProperties." + e.PropertyName);
		}

		private void OnCustomRailPropertiesChanged(object sender, PropertyChangedEventArgs e)
		{
			firePropertyChanged("CustomRailProperties." + e.PropertyName, e);
		}


		#endregion
		#region Fields

		private IMeasurementProperty<Degree> m_angle;
		private IMeasurementProperty<Linear> m_length;  
		private bool m_isManualhNom;
		private IMeasurementProperty<Linear> m_manualhNom;
		/// <summary>
		/// The defaults below apply to new rails and also before the protected constructor's body
		/// runs, since field initializers run for every constructor.
		/// </summary>
		private ERailMaterial m_material = ERailMaterial.fv;
		private string m_profil = string.Empty;
		private ERailProfileType m_railProfileType = ERailProfileType.Smooth;
		private ERailType m_railType = ERailType.VALDEZO;
		private ERolledType m_rolledType = (ERolledType.Hot | ERolledType.Cold);
		private bool m_isStandardLength = true;
		private bool m_isCustomAnchorCount;
		/// <summary>
		/// Starts at 2; SetXMLValues keeps the current value when the element is missing.
		/// </summary>
		private int m_customAnchorCount = 2;
		private bool m_isCustomRail;
		private ICustomRailProperties m_customRailProperties;
		#endregion 
	}
}
