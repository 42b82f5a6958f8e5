using System.Xml;

namespace SellaVia.UserInfo
{
    /// <summary>
    /// The user who calculated a position.
    /// </summary>
    public interface IUser
    {
        /// <summary>The user had the Plus tools enabled.</summary>
        bool HasPlusTools { get; set; }

        /// <summary>Reads the user from the "User" child of xmlNode.</summary>
        void SetXMLValues(XmlNode xmlNode);
    }
}
