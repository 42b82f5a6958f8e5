using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace SellaVia
{
    /// <summary>
    /// User settings kept in an XML .cfg file: one element per section (a section path like
    /// "RecentDocuments\File1" nests one element per part), one child element per key holding
    /// its text in a Value attribute.
    /// </summary>
    public static class Setting
    {
        #region fields

        /// <summary>Layout version written by Save.</summary>
        private static readonly Version m_CurrentVersion = new Version(2, 1);

        /// <summary>Full path of the settings file; empty until Load. Read by reflection (FentaVan.IO).</summary>
        private static string m_FileName = string.Empty;

        private static XmlDocument m_Document = CreateDocument("Default");

        private static Version m_Version = m_CurrentVersion;

        #endregion

        #region properties

        /// <summary>
        /// Layout version of the loaded file; a file without one gives 0.0, no file the current version.
        /// </summary>
        public static Version Version
        {
            get { return m_Version; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Loads the settings file. An empty file name takes the program's file in the user's
        /// application data folder. A missing file starts empty settings.
        /// </summary>
        /// <param name="fileName">Settings file or empty.</param>
        /// <param name="section">Name of the root element.</param>
        public static void Load(string fileName, string section)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                string name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
                fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name, name + ".cfg");
            }
            m_FileName = fileName;

            if (File.Exists(fileName))
            {
                m_Document = new XmlDocument();
                m_Document.Load(fileName);
                Version version;
                m_Version = Version.TryParse(m_Document.DocumentElement.GetAttribute("Version"), out version) ? version : new Version(0, 0);
            }
            else
            {
                m_Document = CreateDocument(section);
                m_Version = m_CurrentVersion;
            }
        }

        /// <summary>
        /// Returns the stored text of a key, or defaultValue if the key is not stored.
        /// </summary>
        public static object GetValue(string section, string key, object defaultValue)
        {
            XmlElement element = FindKey(section, key);
            return element != null ? element.GetAttribute("Value") : defaultValue;
        }

        /// <summary>
        /// Returns the stored value of a key converted to T, or defaultValue converted to T if the
        /// key is not stored or its text does not convert.
        /// </summary>
        public static T GetValue<T>(string section, string key, object defaultValue)
        {
            XmlElement element = FindKey(section, key);
            if (element != null)
            {
                try
                {
                    return (T)ConvertTo(element.GetAttribute("Value"), typeof(T));
                }
                catch (FormatException)
                {
                }
                catch (ArgumentException)
                {
                }
                catch (OverflowException)
                {
                }
            }
            return defaultValue == null ? default(T) : (T)ConvertTo(defaultValue, typeof(T));
        }

        /// <summary>
        /// GetValue for a key in a sub section of section.
        /// </summary>
        public static T GetValue<T>(string section, string subSection, string key, object defaultValue)
        {
            return GetValue<T>(section + "\\" + subSection, key, defaultValue);
        }

        /// <summary>
        /// Stores the text of a key, creating the section if needed.
        /// </summary>
        public static void SetValue(string section, string key, string value)
        {
            XmlElement element = FindKey(section, key);
            if (element == null)
            {
                XmlElement parent = m_Document.DocumentElement;
                foreach (string part in SplitSection(section))
                {
                    parent = GetChild(parent, part, true);
                }
                element = GetChild(parent, key, true);
            }
            element.SetAttribute("Value", value);
        }

        /// <summary>
        /// SetValue for a key in a sub section of section.
        /// </summary>
        public static void SetValue(string section, string subSection, string key, string value)
        {
            SetValue(section + "\\" + subSection, key, value);
        }

        /// <summary>
        /// Deletes a key; an empty key deletes the whole section.
        /// </summary>
        public static void Delete(string section, string key)
        {
            XmlElement element = string.IsNullOrEmpty(key) ? FindSection(section) : FindKey(section, key);
            if (element != null && element != m_Document.DocumentElement)
            {
                element.ParentNode.RemoveChild(element);
            }
        }

        /// <summary>
        /// Writes the settings to the loaded file. Does nothing before Load.
        /// </summary>
        public static void Save()
        {
            if (string.IsNullOrEmpty(m_FileName))
            {
                return;
            }
            string directory = Path.GetDirectoryName(m_FileName);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            m_Document.DocumentElement.SetAttribute("Version", m_CurrentVersion.ToString());
            m_Version = m_CurrentVersion;
            m_Document.Save(m_FileName);
        }

        #endregion

        #region private methods

        private static XmlDocument CreateDocument(string section)
        {
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
            document.AppendChild(document.CreateElement(XmlConvert.EncodeLocalName(string.IsNullOrEmpty(section) ? "Default" : section)));
            return document;
        }

        private static string[] SplitSection(string section)
        {
            return (section ?? string.Empty).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static XmlElement FindSection(string section)
        {
            XmlElement element = m_Document.DocumentElement;
            foreach (string part in SplitSection(section))
            {
                element = GetChild(element, part, false);
                if (element == null)
                {
                    return null;
                }
            }
            return element;
        }

        private static XmlElement FindKey(string section, string key)
        {
            XmlElement element = FindSection(section);
            return element == null ? null : GetChild(element, key, false);
        }

        private static XmlElement GetChild(XmlElement parent, string name, bool create)
        {
            string localName = XmlConvert.EncodeLocalName(name);
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement && node.Name == localName)
                {
                    return (XmlElement)node;
                }
            }
            if (!create)
            {
                return null;
            }
            XmlElement child = m_Document.CreateElement(localName);
            parent.AppendChild(child);
            return child;
        }

        /// <summary>
        /// Converts a stored text or a default value; numbers use the current culture, as the
        /// callers store them with ToString().
        /// </summary>
        private static object ConvertTo(object value, Type type)
        {
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            }
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
