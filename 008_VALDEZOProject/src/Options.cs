/*
 * Provides an options object with change notification and the XML methods of its interface. It
 * holds no settings, so GetXMLValues always returns an empty string and SetXMLValues reads no
 * values.
 */
using System;
using System.Text;
using System.Xml;
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Data;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    [Serializable]
    class Options : NotifyPropertyChanged, IOptions
    {
        public Options()
        {
        }

        #region IDataXMLValues

        public string GetXMLValues()
        {
            StringBuilder text = new StringBuilder();
            return text.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return;
            }
            xmlNode = xmlNode.SelectSingleNode("Options");
        }

        #endregion
    }
}
