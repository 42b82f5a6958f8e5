/*
 * Configuration section handler that turns each child node of a services section into a
 * ServiceReference and returns them as the List<ServiceReference> that ApplicationServices casts
 * the section to.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace VALDEZO.Services
{
    internal class ServicesConfigHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        public object Create(object parent, object configContext, XmlNode section)
        {
            List<ServiceReference> result = new List<ServiceReference>();

            // Comment nodes come back as null and are left out. An unknown element throws and
            // aborts the whole section.
            foreach (XmlNode node in section.ChildNodes)
            {
                ServiceReference reference = ServiceReference.createServiceReference(node);
                if (reference != null)
                {
                    result.Add(reference);
                }
            }

            return result;
        }

        #endregion
    }
}
