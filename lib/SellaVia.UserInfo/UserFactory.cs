using System;
using System.Globalization;
using System.Xml;

namespace SellaVia.UserInfo
{
    /// <summary>
    /// Creates the user stamp of a calculation.
    /// </summary>
    public class UserFactory
    {
        /// <summary>
        /// Returns the current Windows user on this computer, stamped now.
        /// </summary>
        public IUser CreateNewUser()
        {
            return new User
            {
                Name = Environment.UserName,
                Computer = Environment.MachineName,
                Date = DateTime.Now,
            };
        }

        /// <summary>
        /// User name, computer and time of a calculation.
        /// </summary>
        [Serializable]
        private class User : IUser
        {
            public string Name { get; set; }

            public string Computer { get; set; }

            public DateTime Date { get; set; }

            public bool HasPlusTools { get; set; }

            /// <summary>
            /// Reads the attributes Name, Computer, Date and HasPlusTools of the "User" child;
            /// missing ones keep their value.
            /// </summary>
            public void SetXMLValues(XmlNode xmlNode)
            {
                XmlElement user = xmlNode == null ? null : xmlNode.SelectSingleNode("User") as XmlElement;
                if (user == null)
                {
                    return;
                }
                if (user.HasAttribute("Name"))
                {
                    Name = user.GetAttribute("Name");
                }
                if (user.HasAttribute("Computer"))
                {
                    Computer = user.GetAttribute("Computer");
                }
                if (user.HasAttribute("Date"))
                {
                    Date = DateTime.Parse(user.GetAttribute("Date"), CultureInfo.InvariantCulture);
                }
                if (user.HasAttribute("HasPlusTools"))
                {
                    HasPlusTools = bool.Parse(user.GetAttribute("HasPlusTools"));
                }
            }
        }
    }
}
