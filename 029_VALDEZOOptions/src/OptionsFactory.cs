/*
 * Builds a name-keyed dictionary of typed option records from an XML configuration section. Create
 * converts each element's Value attribute to the type named in its Type attribute and, from
 * settings version 2.1 onward, lets a stored user setting override it. The records are
 * OptionReference<T> structs, built by reflection because T is only known at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Xml;
using SellaVia;

namespace VALDEZO.Options
{
    /// <summary>
    /// When only the name constructor is used, Value and DefaultValue stay default(T), for example
    /// 0 for int or null for string.
    /// </summary>
    struct OptionReference<T> : IOptionReference
    {
        public OptionReference(String name)
            : this()
        {
            Name = name;
        }

        public OptionReference(String name, T value, T defaultValue)
            : this(name)
        {
            Value = value;
            DefaultValue = defaultValue;
        }

        string IOptionReference.Name { get { return Name; } }
        object IOptionReference.Value { get { return Value; } }
        object IOptionReference.DefaultValue { get { return DefaultValue; } }

        public String Name { get; set; }
        public T Value { get; set; }
        public T DefaultValue { get; set; }
    }

    class OptionsConfigHandler : IConfigurationSectionHandler
    {
        public OptionsConfigHandler()
        {
        }

        /// <summary>
        /// Only element children are read; comments and text are skipped. An element without a Name
        /// attribute gets the empty string as its key, and Dictionary.Add throws on a repeated key.
        /// </summary>
        public object Create(object parent, object configContext, XmlNode section)
        {
            Dictionary<string, IOptionReference> dictionary = new Dictionary<string, IOptionReference>();

            foreach (XmlNode node in section.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    string name = string.Empty;
                    XmlAttribute attribute = node.Attributes["Name"];

                    if (attribute != null)
                    {
                        name = attribute.Value;
                    }

                    Type type = Type.GetType(node.Attributes["Type"].Value);
                    TypeConverter converter = TypeDescriptor.GetConverter(type);
                    IOptionReference reference = null;
                    Version optionVersion = Setting.Version;
                    attribute = node.Attributes["Value"];
                    if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
                    {
                        object typedValue = converter.ConvertFromString(null, CultureInfo.InvariantCulture, attribute.Value);
                        object value = null;

                        // Versions 1.9 and 2.0 use the configured value as it is. Versions 2.1 and
                        // 3.0 read section "Option" under the option's name and fall back to the
                        // configured value.
                        if (optionVersion.Major < 2 ||
                           (optionVersion.Major == 2 &&
                            optionVersion.Minor < 1))
                        {
                            value = typedValue;
                        }
                        else
                        {
                            if (typedValue is Double)
                            {
                                // Commas become dots before invariant parsing, so a stored "1,5"
                                // reads back as 1.5.
                                value = Double.Parse(Setting.GetValue("Option", name, typedValue).ToString().Replace(",", "."), CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                value = converter.ConvertFromString(null, CultureInfo.InvariantCulture, Convert.ToString(Setting.GetValue("Option", name, typedValue), CultureInfo.InvariantCulture));
                            }
                        }

                        // The configured value becomes the default, and the possibly overridden
                        // value becomes the current one.
                        reference = createGenericReference(type, name, value, typedValue);
                    }
                    else
                    {
                        // With no Value attribute, or an empty one, both Value and DefaultValue
                        // stay default of the type.
                        reference = createGenericReference(type, name);
                    }

                    if (reference != null)
                    {
                        dictionary.Add(reference.Name, reference);
                    }
                }
            }

            return dictionary;
        }

        private IOptionReference createGenericReference(Type type, string name)
        {
            // Activator picks the OptionReference<T> constructor that matches the argument count,
            // and the struct comes back boxed behind the interface.
            return (IOptionReference)Activator.CreateInstance(typeof(OptionReference<>).MakeGenericType(type), new object[] { name });
        }

        private IOptionReference createGenericReference(Type type, string name, object value, object defaultValue)
        {
            return (IOptionReference)Activator.CreateInstance(typeof(OptionReference<>).MakeGenericType(type), new object[] { name, value, defaultValue });
        }
    }
}
