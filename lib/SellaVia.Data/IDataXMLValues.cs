using System.Xml;

namespace SellaVia.Data
{
    /// <summary>
    /// An object whose values are stored in the project XML: GetXMLValues writes them as child
    /// elements, SetXMLValues reads them back from the node that holds those elements.
    /// </summary>
    public interface IDataXMLValues
    {
        string GetXMLValues();

        void SetXMLValues(XmlNode xmlNode);
    }
}
