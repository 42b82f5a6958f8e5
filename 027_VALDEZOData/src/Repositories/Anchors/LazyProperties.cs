/*
 * Wraps the anchor properties repository so the database is read only on first use, then serves
 * enumeration and lookups from that cached list.
 */
using SellaVia.DataBase;
using VALDEZO.Contracts;
using VALDEZO.Data.Elements.Anchors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Data.Repositories.Anchors
{
    internal class LazyProperties : IEnumerable<IAnchorProperties>, IDataElementFilter<IAnchorProperties>
    {
        private readonly Lazy<IEnumerable<Elements.Anchors.Properties>> m_properties;

        public LazyProperties(IDataSourceReader reader)
        {
            // ToList runs the query once, when Value is first read; later enumerations and lookups
            // reuse the same list.
            m_properties = new Lazy<IEnumerable<Elements.Anchors.Properties>>(() => (new Properties(reader)).ToList());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public IEnumerator<IAnchorProperties> GetEnumerator()
        {
            return m_properties.Value.GetEnumerator();
        }

        public IAnchorProperties FindById(long id)
        {
            // Matches ProfileId, not the entry's own id; Single throws when no entry or several
            // entries have that profile id.
            return m_properties.Value.Where(properties => properties.ProfileId == id)
                                     .Single();
        }
    }
}
