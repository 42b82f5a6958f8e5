using System;
using System.Globalization;
using System.Security;
using System.Xml;

namespace SellaVia
{
    /// <summary>
    /// Helpers for the data XML: writes one value element and reads attributes back with a
    /// default for a missing node or attribute.
    /// </summary>
    public static class XML
    {
        /// <summary>
        /// Returns the element &lt;name value="value"/&gt;.
        /// </summary>
        public static string ValueString(string name, string value)
        {
            return string.Format("<{0} value=\"{1}\"/>", name, SecurityElement.Escape(value ?? string.Empty));
        }

        /// <summary>
        /// Reads an attribute converted to the type of defaultValue. Numbers accept a comma or a
        /// dot as decimal separator. A missing node or attribute gives defaultValue.
        /// </summary>
        public static T GetAttributes<T>(this XmlNode node, string attribute, T defaultValue)
        {
            XmlAttribute xmlAttribute = node == null || node.Attributes == null ? null : node.Attributes[attribute];
            if (xmlAttribute == null)
            {
                return defaultValue;
            }

            string text = xmlAttribute.Value;
            Type type = typeof(T);
            if (type == typeof(string))
            {
                return (T)(object)text;
            }
            if (type.IsEnum)
            {
                return (T)Enum.Parse(type, text);
            }
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
            {
                text = text.Replace(',', '.');
            }
            return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads an attribute as an enum value. A missing node or attribute, or a name the enum
        /// does not have, gives defaultValue.
        /// </summary>
        public static T ParseEnum<T>(this XmlNode node, string attribute, T defaultValue) where T : struct
        {
            XmlAttribute xmlAttribute = node == null || node.Attributes == null ? null : node.Attributes[attribute];
            T value;
            if (xmlAttribute != null && Enum.TryParse<T>(xmlAttribute.Value, out value))
            {
                return value;
            }
            return defaultValue;
        }
    }
}
