/*
 * Keeps the rail and bolt result texts, persists them as a <Results> XML fragment and compares
 * instances by that XML text.
 */
using System;
using System.Xml;
using SellaVia;
using SellaVia.Data;
using VALDEZO.Contracts;
using System.Text;

namespace VALDEZO.Project
{
	[Serializable]
	internal class Results : NotifyPropertyChanged, IResults, IDataXMLValues
	{
		#region Constructors

		public Results()
		{
		}
		#endregion
		#region PublicProperties

		/// <summary>
		/// These setters assign the value without raising change notifications.
		/// </summary>
		public string Bolts
		{
			get => bolts;
			set
			{
				if (bolts != value)
				{
					bolts = value;
				}
			}
		}

		public string Rail
		{
			get => rail;
			set
			{
				if (rail != value)
				{
					rail = value;
				}
			}
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Resets both texts to empty, the same state a new instance starts in.
		/// </summary>
		public void Clear()
		{
			rail = string.Empty;
			bolts = string.Empty;
		}
		#endregion
		#region Serialization
		
		public string GetXMLValues()
		{
			var xmlString = new StringBuilder();
			xmlString.Append("<Results>");
			xmlString.Append(XML.ValueString("Rail", rail));
			xmlString.Append(XML.ValueString("Bolts", bolts));
			xmlString.Append("</Results>");

			return xmlString.ToString();
		}

		/// <summary>
		/// Missing Rail or Bolts elements load as empty strings; with no Results child, nothing
		/// changes.
		/// </summary>
		public void SetXMLValues(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return;

			xmlNode = xmlNode.SelectSingleNode("Results");
			if (xmlNode == null)
				return;

			rail = XML.GetAttributes(xmlNode.SelectSingleNode("Rail"), "value", string.Empty);
			bolts = XML.GetAttributes(xmlNode.SelectSingleNode("Bolts"), "value", string.Empty);
		}

		/// <summary>
		/// Any object that is not a Results, including null, compares unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as Results);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Two instances are equal when they produce the same XML, that is, identical Rail and
		/// Bolts texts.
		/// </summary>
		private bool Equals(Results obj)
		{
			return obj != null && string.Equals(GetXMLValues(), obj.GetXMLValues());
		}
		#endregion
		#region Fields
		private string bolts = string.Empty;
		private string rail = string.Empty;
		#endregion
	}
}
