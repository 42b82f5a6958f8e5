using System.Collections.Generic;

namespace SellaVia.Contact
{
    /// <summary>
    /// The maker's contacts, one per country.
    /// </summary>
    public class CountryContacts
    {
        private readonly List<IContactData> m_Countries = new List<IContactData>();

        /// <summary>The contacts in display order.</summary>
        public List<IContactData> Countries
        {
            get { return m_Countries; }
        }
    }
}
