/*
 * Describes one service entry from a configuration section: which assembly and factory type to
 * load, whether it applies in batch mode, and up to which runtime level it is loaded.
 * createServiceReference turns an XML child node into an instance, and FromConfigSection fills it
 * from the node's attributes.
 */
using System;
using System.Xml;

namespace VALDEZO.Services
{
    internal class ServiceReference
    {
        protected string m_id = string.Empty;
        protected string m_description = string.Empty;
        protected string m_keyTypename = string.Empty;
        protected string m_assemblyName = string.Empty;
        protected string m_implementationTypename = string.Empty;
        /// <summary>
        /// Defaults to true, so entries without a batch attribute are also loaded in batch mode.
        /// </summary>
        protected bool m_batch = true;
        /// <summary>
        /// Defaults to 0, so without maxRunTimeLevel only a level-0 container loads the entry.
        /// </summary>
        protected int m_maxRuntimeLevel = 0;

        protected internal string Description
        {
            get { return m_description; }
        }
        protected internal string KeyTypename
        {
            get { return m_keyTypename; }
        }
        protected internal string AssemblyName
        {
            get { return m_assemblyName; }
        }
        protected internal string ImplementationTypename
        {
            get { return m_implementationTypename; }
        }
        protected internal bool Batch
        {
            get { return m_batch; }
        }
        protected internal int MaximalRuntimeLevel
        {
            get { return m_maxRuntimeLevel; }
        }

        /// <summary>
        /// The node name is compared in lower case: "service" gives a reference, an XML comment
        /// gives null, which callers skip. Any other node, text nodes included, throws
        /// ApplicationException.
        /// </summary>
        internal static ServiceReference createServiceReference(XmlNode node)
        {
            ServiceReference result = null;

            switch (node.Name.ToLower())
            {
                case "service":
                    {
                        result = new ServiceReference();
                    }; break;
                case "#comment":
                    { }; break;
                default:
                    {
                        throw new System.ApplicationException("Invalid reference type reference: " + node.Name);
                    }
            }

            if (result != null)
            {
                result.FromConfigSection(node);
            }

            return result;
        }

        /// <summary>
        /// Optional attributes keep their defaults when absent. Convert.ToBoolean accepts only
        /// "true" or "false", ignoring case, and throws otherwise. A non-numeric maxRunTimeLevel
        /// makes TryParse store 0.
        /// </summary>
        internal virtual void FromConfigSection(XmlNode node)
        {
            XmlAttribute attribute = null;

            attribute = node.Attributes["id"];
            if (attribute != null)
            {
                m_id = attribute.Value;
            }

            attribute = node.Attributes["description"];
            if (attribute != null)
            {
                m_description = attribute.Value;
            }

            attribute = node.Attributes["batch"];
            if (attribute != null)
            {
                m_batch = Convert.ToBoolean(attribute.Value);
            }

            attribute = node.Attributes["maxRunTimeLevel"];
            if (attribute != null)
            {
                Int32.TryParse(attribute.Value, out m_maxRuntimeLevel);
            }

            // Required attributes: if one is missing, the indexer returns null and reading Value
            // throws NullReferenceException.
            m_keyTypename = node.Attributes["type"].Value;
            m_assemblyName = node.Attributes["assembly"].Value;
            m_implementationTypename = node.Attributes["implementationType"].Value;
        }
    }
}
