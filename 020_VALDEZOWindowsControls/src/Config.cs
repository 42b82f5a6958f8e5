/*
 * Reads a custom configuration section into a list of ControlReference entries, each holding a
 * key, a class name and an assembly name. ControlConfigHandler.Create walks the section's child
 * nodes and passes each one to ControlReference.createServiceReference. That method builds a
 * reference for a control element, skips comments and throws for anything else. The resulting
 * List<ControlReference> is the object handed back for the section.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;


namespace VALDEZO.Windows.Controls
{
    internal class ControlConfigHandler : IConfigurationSectionHandler
    {
        /// <summary>
        /// Creates the ServiceReferences
        /// </summary>
        /// <param name="section">Das Xml-Element. </param>
        public object Create(object parent, object configContext, XmlNode section)
        {
            List<ControlReference> list = new List<ControlReference>();
            foreach (XmlNode node in section.ChildNodes)
            {
                ControlReference reference = ControlReference.createServiceReference(node);
                // Null comes back only for comment nodes, which are left out of the list.
                if (reference != null)
                {
                    list.Add(reference);
                }
            }
            return list;
        }
    }

    internal class ControlReference
    {
        // Properties
        protected internal string Key
        {
            get
            {
                return m_key;
            }
        }

        protected internal string ClassName
        {
            get
            {
                return m_className;
            }
        }

        protected internal string AssemblyName
        {
            get
            {
                return m_assemblyName;
            }
        }

        // Methods
        internal static ControlReference createServiceReference(XmlNode node)
        {
            ControlReference reference = null;
            // The name is lower-cased first, so Control and CONTROL match too; any other node
            // name, including #text or #whitespace, throws ApplicationException and aborts the
            // whole section.
            switch (node.Name.ToLower())
            {
                case "control":
                    reference = new ControlReference();
                    break;

                case "#comment":
                    break;
                default:
                    throw new ApplicationException("Invalid reference type reference: " + node.Name);
            }
            if (reference != null)
            {
                reference.FromConfigSection(node);
            }
            return reference;
        }

        internal virtual void FromConfigSection(XmlNode node)
        {
            // Attribute names are matched case-sensitively; a missing attribute gives null from
            // the indexer, so reading Value throws.
            m_key = node.Attributes["Key"].Value;
            m_className = node.Attributes["Class"].Value;
            m_assemblyName = node.Attributes["Assembly"].Value;
        }

        // Fields
        protected string m_key = string.Empty;
        protected string m_className = string.Empty;
        protected string m_assemblyName = string.Empty;
    }
}
